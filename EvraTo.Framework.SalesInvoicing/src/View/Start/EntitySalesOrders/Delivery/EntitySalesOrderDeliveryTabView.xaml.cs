using System.Windows.Markup;
using System.Windows.Navigation;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Delivery
{
    /// <summary>
    /// Interaction logic for EntitySalesOrderDeliveryTabView.xaml
    /// </summary>
    public partial class EntitySalesOrderDeliveryTabView : IComponentConnector
    {
        #region // Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="EntitySalesOrderDeliveryTabView"/> class.
        /// </summary>
        public EntitySalesOrderDeliveryTabView()
        {
            // Loads the XAML, which includes the cell templates for the shipment and order number
            // links. The named elements do not exist until this call returns.
            InitializeComponent();
        }
        #endregion

        #region // Event Handlers

        /// <summary>
        /// Handles the RequestNavigate event of the Hyperlink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs" /> instance containing the event data.</param>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Both the shipment number and the order number templates route their links here. Each
            // link also binds a Command on the UserControl's DataContext, so this handler runs
            // alongside that command.
            HyperlinkHelper.ProcessHyperlink(sender as System.Windows.Documents.Hyperlink);
        }

        #endregion //Event Handlers
    }
}
