/*
 * Holds the constructor of a WPF user control, which must call InitializeComponent before the
 * markup's elements exist.
 */
using System.Windows.Controls;  
namespace EvraTo.Framework.CrewMaintenance.View.Start.TravelCostMaintainer
{
    /// <summary>
    /// Interaction logic for TravelCostMaintainerStartItemsView.xaml
    /// </summary>
    public partial class TravelCostMaintainerStartItemsView : UserControl
    {
        public TravelCostMaintainerStartItemsView()
        {
            this.InitializeComponent();
        }
    }
}
