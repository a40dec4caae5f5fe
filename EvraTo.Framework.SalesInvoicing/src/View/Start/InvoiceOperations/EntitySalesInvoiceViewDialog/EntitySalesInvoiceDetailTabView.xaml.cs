/*
 * Code-behind for the invoice detail tab: it builds the XAML-defined view and passes each
 * hyperlink navigation request raised in it to the shared hyperlink helper.
 */
#region Using

using System.Windows.Documents;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

#endregion

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    /// <summary>
    /// Interaction logic for EntitySalesInvoiceDetailTabView.xaml
    /// </summary>
    public partial class EntitySalesInvoiceDetailTabView
    {
        public EntitySalesInvoiceDetailTabView()
        {
            this.InitializeComponent();
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The cast gives null when the sender is not a Hyperlink, and the event arguments,
            // including the requested Uri, are not passed on.
            HyperlinkHelper.ProcessHyperlink(sender as Hyperlink);
        }
    }
}
