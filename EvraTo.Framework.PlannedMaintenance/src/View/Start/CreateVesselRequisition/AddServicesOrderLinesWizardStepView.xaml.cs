/*
 * Code-behind for a WPF UserControl used as a wizard step, with its layout defined in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddServicesOrderLinesWizardStepView.xaml
    /// </summary>
    public partial class AddServicesOrderLinesWizardStepView : UserControl
    {
        public AddServicesOrderLinesWizardStepView()
        {
            // Loads the XAML markup and connects its named elements; without this call the control
            // shows no content.
            InitializeComponent();
        }
    }
}
