/*
 * User control with no behaviour of its own; the XAML markup supplies its entire content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.AuthoriseDispute
{
    /// <summary>
    /// Interaction logic for AuthoriseDisputeInvoiceView.xaml
    /// </summary>
    public partial class AuthoriseDisputeInvoiceView : UserControl
    {
        public AuthoriseDisputeInvoiceView()
        {
            // Loads that markup.
            InitializeComponent();
        }
    }
}
