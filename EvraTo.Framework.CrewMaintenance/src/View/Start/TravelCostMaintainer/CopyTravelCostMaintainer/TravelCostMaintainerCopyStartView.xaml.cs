/*
 * Code-behind for a WPF user control that contributes nothing beyond loading its XAML definition.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.TravelCostMaintainer.CopyTravelCostMaintainer
{
    /// <summary>
    /// Interaction logic for TravelCostMaintainerCopyStartView.xaml
    /// </summary>
    public partial class TravelCostMaintainerCopyStartView : UserControl
    {
        public TravelCostMaintainerCopyStartView()
        {
            // Skipping this call leaves the control empty.
            InitializeComponent();
        }
    }
}
