/*
 * Code-behind for a WPF user control; the markup defines what it shows, and this class only loads
 * it.
 */
#region << Using >>
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog;
#endregion
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    /// <summary>
    /// View for EntitySalesInvoice Audit log Details
    /// </summary>
    public partial class EntitySalesInvoiceAuditTabView : UserControl
    {
        public EntitySalesInvoiceAuditTabView()
        {
            // Without this call the XAML elements are never created.
            this.InitializeComponent();
        }
    }
}
