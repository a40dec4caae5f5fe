/*
 * WPF user control code-behind whose content comes entirely from its XAML markup, adding no
 * behavior of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Entity.InvoicesSupplierDetails
{
    /// <summary>
    /// Interaction logic for EntityPurchaseLedgerInvoiceSupplierDetailsTabView.xaml
    /// </summary>
    public partial class EntityPurchaseLedgerInvoiceSupplierDetailsTabView : UserControl
    {
        public EntityPurchaseLedgerInvoiceSupplierDetailsTabView()
        {
            // Loads the XAML markup; named elements from it stay null until this runs.
            this.InitializeComponent();
        }

    }
}
