/*
 * Loads the view's XAML when it is constructed; nothing else runs here, so layout and bindings
 * live in the markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for ComparisonInvoiceReportView.xaml
    /// </summary>
    public partial class ComparisonInvoiceReportView : UserControl
    {
        public ComparisonInvoiceReportView()
        {
            InitializeComponent();
        }
    }
}
