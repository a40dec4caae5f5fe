/*
 * Code-behind whose only work is loading the view's XAML-declared content on construction.
 */
namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.Invoices
{
    /// <summary>
    /// Interaction logic for SalesLedgerInvoicesTabView.xaml
    /// </summary>
    public partial class SalesLedgerInvoicesTabView
    {
        public SalesLedgerInvoicesTabView()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
