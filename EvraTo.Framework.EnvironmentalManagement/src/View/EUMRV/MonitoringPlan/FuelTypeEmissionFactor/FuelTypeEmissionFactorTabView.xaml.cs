/*
 * A WPF UserControl whose code-behind holds no logic; all of its content comes from the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.FuelTypeEmissionFactor
{
    /// <summary>
    /// Interaction logic for FuelTypeEmissionFactorTabView.xaml
    /// </summary>
    public partial class FuelTypeEmissionFactorTabView : UserControl
    {
        public FuelTypeEmissionFactorTabView()
        {
            // Loads the markup, so named elements stay null until this call completes.
            InitializeComponent();
        }
    }
}
