/*
 * WPF user control backed only by its XAML; the constructor just loads that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    public partial class IssueInvoiceSummaryDialogView : UserControl
    {
        public IssueInvoiceSummaryDialogView()
        {
            InitializeComponent();
        }
    }
}
