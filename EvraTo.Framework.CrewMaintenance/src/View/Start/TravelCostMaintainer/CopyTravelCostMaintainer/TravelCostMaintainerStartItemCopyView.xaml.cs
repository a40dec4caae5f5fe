/*
 * A WPF user control with an empty code-behind; the constructor just builds the markup defined in
 * its companion XAML file.
 */
using System.Windows.Controls;
using System.Windows;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.TravelCostMaintainer.CopyTravelCostMaintainer
{
    /// <summary>
    /// Interaction logic for TravelCostMaintainerStartItemCopyView.xaml
    /// </summary>
    public partial class TravelCostMaintainerStartItemCopyView : UserControl
    {
        public TravelCostMaintainerStartItemCopyView()
        {
            // Loads the XAML into this instance.
            InitializeComponent();
        }
    }
}
