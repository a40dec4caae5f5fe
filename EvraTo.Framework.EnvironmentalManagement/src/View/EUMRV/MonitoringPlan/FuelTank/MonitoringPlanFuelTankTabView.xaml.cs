/*
 * A code-behind that does nothing beyond loading the XAML markup for this WPF UserControl.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.FuelTank
{
    /// <summary>
    /// Interaction logic for MonitoringPlanFuelTankTabView.xaml
    /// </summary>
    public partial class MonitoringPlanFuelTankTabView : UserControl
    {
        public MonitoringPlanFuelTankTabView()
        {
            // Loads the markup, so named controls become usable only after this returns.
            InitializeComponent();
        }
    }
}
