/*
 * Code-behind for the invoice comparator's side view; its constructor does nothing beyond loading
 * the XAML markup.
 */
namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.SubView
{
    /// <summary>
    /// Interaction logic for InvoiceComparatorSideView.xaml
    /// </summary>
    public partial class InvoiceComparatorSideView
    {
        public InvoiceComparatorSideView()
        {
            this.InitializeComponent();
        }
    }
}
