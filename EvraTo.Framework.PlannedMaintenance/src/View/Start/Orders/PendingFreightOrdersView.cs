/*
 * Constructs the view by calling InitializeComponent, adding no other behavior.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders
{
    public partial class PendingFreightOrdersView
    {
        public PendingFreightOrdersView()
        {
            InitializeComponent();
        }
    }
}
