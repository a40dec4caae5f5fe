/*
 * WPF user control whose code-behind does nothing but build its content from the associated XAML
 * markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.TravelCostMaintainer.CopyTravelCostMaintainer
{
    /// <summary>
    /// Interaction logic for TravelCostMaintainerStartItemsCopyView.xaml
    /// </summary>
    public partial class TravelCostMaintainerStartItemsCopyView : UserControl
    {
        public TravelCostMaintainerStartItemsCopyView()
        {
            // Runs in the constructor so the content exists before the control is displayed.
            InitializeComponent();
        }
    }
}
