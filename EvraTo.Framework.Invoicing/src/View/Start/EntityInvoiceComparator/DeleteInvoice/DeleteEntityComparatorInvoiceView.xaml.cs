/*
 * Code-behind whose base type comes from the XAML root element, through the generated partial
 * class.
 */
namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.DeleteInvoice
{
    /// <summary>
    /// Interaction logic for DeleteEntityComparatorInvoiceView.xaml
    /// </summary>
    public partial class DeleteEntityComparatorInvoiceView
    {
        public DeleteEntityComparatorInvoiceView()
        {
            InitializeComponent();
        }
    }
}
