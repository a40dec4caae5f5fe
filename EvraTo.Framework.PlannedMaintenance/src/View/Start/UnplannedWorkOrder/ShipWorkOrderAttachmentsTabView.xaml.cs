/*
 * Code-behind for the attachments tab control of an unplanned work order; its constructor only
 * builds the XAML-defined content.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.UnplannedWorkOrder;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.UnplannedWorkOrder
{
    public partial class ShipWorkOrderAttachmentsTabView : UserControl
    {
        public ShipWorkOrderAttachmentsTabView()
        {
            InitializeComponent();            
        }
    }
}
