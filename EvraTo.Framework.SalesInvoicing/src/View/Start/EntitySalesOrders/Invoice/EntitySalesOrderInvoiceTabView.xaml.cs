/*
 * Holds no logic of its own; the constructor builds the control by loading its XAML markup through
 * InitializeComponent.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Invoice
{
    using System.Windows.Controls;

    public partial class EntitySalesOrderInvoiceTabView : UserControl
    {
        public EntitySalesOrderInvoiceTabView()
        {
            this.InitializeComponent();
        }
    }
}
