/*
 * WPF user control whose code only builds its content from the paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.SubView
{
    public partial class DisputedInvoiceView : UserControl
    {
        public DisputedInvoiceView()
        {
            InitializeComponent();
        }
    }
}
