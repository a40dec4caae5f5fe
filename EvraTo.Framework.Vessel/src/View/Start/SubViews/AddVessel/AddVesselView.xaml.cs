using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddVessel
{
    /// <summary>
    /// Interaction logic for AddVesselView.xaml
    /// </summary>
    public partial class AddVesselView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddVesselView"/> class.
        /// </summary>
        public AddVesselView()
        {
            // Creates the VWizardControl named WizardAddVesselSteps. The view holds no steps of
            // its own, so anything that fills the wizard must run after this call.
            InitializeComponent();
        }
    }
}
