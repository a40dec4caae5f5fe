/*
 * WPF code-behind for a tab view; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.ConsolidatedReverseLedger
{
    public partial class ConsolidatedReverseLedgerTabView
    {
        public ConsolidatedReverseLedgerTabView()
        {
            InitializeComponent();
        }
    }
}
