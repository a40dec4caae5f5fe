/*
 * WPF user control code-behind; the constructor loads the XAML layout, and nothing else runs here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.SubView
{
    public partial class PurchasingInvoiceAnalysisView : UserControl
    {
        public PurchasingInvoiceAnalysisView()
        {
            InitializeComponent();
        }
    }
}
