/*
 * Code-behind for a WPF UserControl whose constructor only builds the content declared in its
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement.EditManagementServices
{
    /// <summary>
    /// Interaction logic for EditVesselManagementServicesWizardView.xaml
    /// </summary>
    public partial class EditVesselManagementServicesWizardView : UserControl
    {
        public EditVesselManagementServicesWizardView()
        {
            // Loads the compiled markup and connects its named elements to fields.
            InitializeComponent();
        }
    }
}
