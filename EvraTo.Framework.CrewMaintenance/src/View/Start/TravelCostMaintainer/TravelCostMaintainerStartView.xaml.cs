/*
 * Creates a WPF user control whose appearance comes from its XAML, loaded once per instance here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.TravelCostMaintainer
{
    /// <summary>
    /// Interaction logic for TravelCostMaintainerStartView.xaml
    /// </summary>
    public partial class TravelCostMaintainerStartView : UserControl
    {
        public TravelCostMaintainerStartView()
        {
            // Named elements from the markup stay null until this returns.
            this.InitializeComponent();
        }
    }
}
