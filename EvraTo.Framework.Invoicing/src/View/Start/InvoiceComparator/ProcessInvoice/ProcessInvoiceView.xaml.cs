/*
 * WPF user control whose code-behind adds nothing to the layout declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.ProcessInvoice
{
    /// <summary>
    /// Interaction logic for ProcessInvoiceView.xaml
    /// </summary>
    public partial class ProcessInvoiceView : UserControl
    {
        public ProcessInvoiceView()
        {
            // Creates the declared child elements.
            InitializeComponent();
        }
    }
}
