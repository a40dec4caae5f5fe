/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent, so all of
 * its layout and any bindings come from the paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.VesselPurchaseLedgerConsolidated.Grouped
{
    /// <summary>
    /// Interaction logic for VesPurchaseLedgerConsGroupedTabView.xaml
    /// </summary>
    public partial class VesPurchaseLedgerConsGroupedTabView : UserControl
    {
        public VesPurchaseLedgerConsGroupedTabView()
        {
            InitializeComponent();
        }
    }
}
