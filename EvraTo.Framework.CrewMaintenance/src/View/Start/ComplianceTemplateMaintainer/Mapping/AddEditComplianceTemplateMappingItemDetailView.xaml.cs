/*
 * A WPF user control with no logic of its own; its constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer.Mapping
{
    public partial class AddEditComplianceTemplateMappingItemDetailView : UserControl
    {
        public AddEditComplianceTemplateMappingItemDetailView()
        {
            // Code added to this constructor that touches named elements must follow this call.
            InitializeComponent();
        }
    }
}
