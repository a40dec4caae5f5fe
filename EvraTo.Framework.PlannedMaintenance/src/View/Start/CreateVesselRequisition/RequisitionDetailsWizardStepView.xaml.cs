/*
 * WPF user control for a wizard step, with no logic beyond what its XAML markup defines.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for RequisitionDetailsWizardStepView.xaml
    /// </summary>
    public partial class RequisitionDetailsWizardStepView : UserControl
    {
        public RequisitionDetailsWizardStepView()
        {
            // Loads the XAML, so named child elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
