/*
 * A WPF UserControl whose code-behind only loads the markup; all layout lives in the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.FuelConsumption
{
    /// <summary>
    /// Interaction logic for FuelConsumptionTabView.xaml
    /// </summary>
    public partial class FuelConsumptionTabView : UserControl
    {
        public FuelConsumptionTabView()
        {
            // Any code added later that uses XAML elements belongs after this call.
            InitializeComponent();
        }
    }
}
