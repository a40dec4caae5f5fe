/*
 * Code-behind for a view defined in XAML; it only loads the markup when constructed.
 */
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.AuthoriseDispute
{
    public partial class AuthoriseDisputeEntityInvoiceView
    {
        public AuthoriseDisputeEntityInvoiceView()
        {
            this.InitializeComponent();
        }
    }
}
