/*
 * WPF user control for a wizard step; its content is defined wholly in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddVesselOrderLinesWizardStepView.xaml
    /// </summary>
    public partial class AddVesselOrderLinesWizardStepView : UserControl
    {
        public AddVesselOrderLinesWizardStepView()
        {
            // Loads the XAML, so named child elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
