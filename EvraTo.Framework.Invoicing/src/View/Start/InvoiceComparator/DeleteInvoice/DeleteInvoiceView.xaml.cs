/*
 * Code-behind that only loads the XAML layout of a WPF user control.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.DeleteInvoice
{
    /// <summary>
    /// Interaction logic for DeleteInvoiceView.xaml
    /// </summary>
    public partial class DeleteInvoiceView : UserControl
    {
        public DeleteInvoiceView()
        {
            // Turns the markup into controls.
            InitializeComponent();
        }
    }
}
