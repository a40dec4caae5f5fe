/*
 * WPF user control whose visual content comes entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.Grouped
{
    public partial class SalesLedgerGroupedTabView : UserControl
    {
        public SalesLedgerGroupedTabView()
        {
            // Without this call the markup content never loads.
            InitializeComponent();
        }
    }
}
