/*
 * Code-behind for the invoice comparator's main view; the constructor only loads the XAML, so its
 * layout and bindings are all defined in markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.SubView
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for InvoiceComparatorMainView.xaml
    /// </summary>
    public partial class InvoiceComparatorMainView
    {
        public InvoiceComparatorMainView()
        {
            this.InitializeComponent();
        }
    }
}
