/*
 * Code-behind for the map-spares tab control of a work order; its constructor only loads the
 * XAML-defined content.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.UnplannedWorkOrder;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.UnplannedWorkOrder
{
    public partial class ShipWorkOrderMapSparesTabView : UserControl
    {
        public ShipWorkOrderMapSparesTabView()
        {
            InitializeComponent();
        }
    }
}
