/*
 * Bare WPF user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.TravelCostMaintainer.CopyTravelCostMaintainer
{
    /// <summary>
    /// Interaction logic for TravelCostMaintainerAddEditView.xaml
    /// </summary>
    public partial class TravelCostMaintainerAddEditView : UserControl
    {
        public TravelCostMaintainerAddEditView()
        {
            // Creates the markup's elements and connects any named fields to them.
            InitializeComponent();
        }
    }
}
