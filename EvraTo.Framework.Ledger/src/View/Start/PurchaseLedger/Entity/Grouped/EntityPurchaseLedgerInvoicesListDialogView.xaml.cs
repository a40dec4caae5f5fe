/*
 * WPF user control whose code-behind does nothing but load its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Entity.Grouped
{
    // EntityPurchaseLedgerInvoicesListDialogView
    public partial class EntityPurchaseLedgerInvoicesListDialogView : UserControl
    {
        public EntityPurchaseLedgerInvoicesListDialogView()
        {
            // Any named elements from the XAML stay null until this call assigns them.
            InitializeComponent();
        }
    }
}
