/*
 * A WPF user control whose only code is a constructor that loads its XAML-declared layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer.Mapping
{
    public partial class AddEditComplianceTemplateMappingView : UserControl
    {
        public AddEditComplianceTemplateMappingView()
        {
            // Builds the element tree from the markup before the control is shown.
            InitializeComponent();
        }
    }
}
