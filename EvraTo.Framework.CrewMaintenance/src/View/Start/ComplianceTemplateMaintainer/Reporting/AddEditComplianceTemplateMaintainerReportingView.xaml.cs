/*
 * A WPF user control whose code-behind adds nothing beyond loading the layout declared in its
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer.Reporting
{
    /// <summary>
    /// Interaction logic for AddEditComplianceTemplateMaintainerReportingView.xaml
    /// </summary>
    public partial class AddEditComplianceTemplateMaintainerReportingView : UserControl
    {
        public AddEditComplianceTemplateMaintainerReportingView()
        {
            // Loads the XAML and wires up its named elements; any constructor code that uses them
            // must follow this call.
            InitializeComponent();
        }
    }
}
