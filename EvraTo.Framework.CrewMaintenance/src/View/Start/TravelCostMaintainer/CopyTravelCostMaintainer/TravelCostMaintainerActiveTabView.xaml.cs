/*
 * Gives a WPF user control its start-up step, loading the elements and named fields declared in
 * its XAML.
 */
using System.Windows.Controls;   

namespace EvraTo.Framework.CrewMaintenance.View.Start.TravelCostMaintainer.CopyTravelCostMaintainer
{
    /// <summary>
    /// Interaction logic for TravelCostMaintainerActiveTabView.xaml
    /// </summary>
    public partial class TravelCostMaintainerActiveTabView : UserControl
    {
        public TravelCostMaintainerActiveTabView()
        {
            this.InitializeComponent();
           
        }
    }
}
