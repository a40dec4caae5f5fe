/*
 * Holds only the constructor of a WPF user control whose layout is declared in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for AddEditComplianceTemplateView.xaml
    /// </summary>
    public partial class AddEditComplianceTemplateView : UserControl
    {
        public AddEditComplianceTemplateView()
        {
            // Builds the elements declared in the markup; without this call the control shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
