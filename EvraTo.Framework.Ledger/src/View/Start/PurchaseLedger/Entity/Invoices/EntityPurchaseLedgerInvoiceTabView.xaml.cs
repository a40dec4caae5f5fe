/*
 * WPF user control code-behind that only builds its XAML-defined visual tree and holds no state of
 * its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Entity.Invoices
{
    /// <summary>
    /// Interaction logic for EntityPurchaseLedgerInvoiceTabView.xaml
    /// </summary>
    public partial class EntityPurchaseLedgerInvoiceTabView : UserControl
    {
        public EntityPurchaseLedgerInvoiceTabView()
        {
            // Loads the compiled XAML; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
