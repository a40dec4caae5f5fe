/*
 * Code-behind for a WPF user control; its content, layout and any bindings are declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.Grouped
{
    /// <summary>
    /// Interaction logic for SalesLedgerInvoicesListDialogView.xaml
    /// </summary>
    public partial class SalesLedgerInvoicesListDialogView : UserControl
    {
        public SalesLedgerInvoicesListDialogView()
        {
            // Loads that XAML when the control is constructed.
            InitializeComponent();
        }
    }
}
