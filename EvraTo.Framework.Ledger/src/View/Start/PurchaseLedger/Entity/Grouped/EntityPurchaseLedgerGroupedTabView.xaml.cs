/*
 * WPF user control code-behind with no logic: its content and layout come from the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Entity.Grouped
{
    // EntityPurchaseLedgerGroupedTabView
    public partial class EntityPurchaseLedgerGroupedTabView : UserControl
    {
        public EntityPurchaseLedgerGroupedTabView()
        {
            InitializeComponent();
        }
    }
}
