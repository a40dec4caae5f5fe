/*
 * A WPF user control whose only code is a constructor that loads its layout from XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer.Reporting
{
    /// <summary>
    /// Interaction logic for ComplianceTemplateMaintainerReportingView.xaml
    /// </summary>
    public partial class ComplianceTemplateMaintainerReportingView : UserControl
    {
        public ComplianceTemplateMaintainerReportingView()
        {
            // Builds the declared element tree; named elements are usable only once this call has
            // returned.
            InitializeComponent();
        }
    }
}
