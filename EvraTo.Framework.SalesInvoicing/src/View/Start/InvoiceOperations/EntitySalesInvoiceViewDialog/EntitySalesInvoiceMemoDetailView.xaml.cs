/*
 * Code-behind for the invoice memo detail view, which only loads its XAML-defined layout when
 * constructed.
 */
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    /// <summary>
    /// Interaction logic for EntitySalesInvoiceMemoDetailView.xaml
    /// </summary>
    public partial class EntitySalesInvoiceMemoDetailView
    {
        public EntitySalesInvoiceMemoDetailView()
        {
            this.InitializeComponent();
        }
    }
}
