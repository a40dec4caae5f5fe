/*
 * Constructs a WPF user control by loading its XAML layout, and defines no further behavior here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.TravelCostMaintainer
{
    /// <summary>
    /// Interaction logic for TravelCostMaintainerStartItemView.xaml
    /// </summary>
    public partial class TravelCostMaintainerStartItemView : UserControl
    {
        public TravelCostMaintainerStartItemView()
        {
            this.InitializeComponent();
        }
    }
}
