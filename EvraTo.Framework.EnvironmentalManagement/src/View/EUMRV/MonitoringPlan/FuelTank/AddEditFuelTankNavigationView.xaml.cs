/*
 * A WPF UserControl with no logic of its own; it only loads its XAML content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.FuelTank
{
    /// <summary>
    /// Interaction logic for AddEditFuelTankNavigationView.xaml
    /// </summary>
    public partial class AddEditFuelTankNavigationView : UserControl
    {
        public AddEditFuelTankNavigationView()
        {
            // Creates and wires the elements declared in the XAML half of this partial class.
            InitializeComponent();
        }
    }
}
