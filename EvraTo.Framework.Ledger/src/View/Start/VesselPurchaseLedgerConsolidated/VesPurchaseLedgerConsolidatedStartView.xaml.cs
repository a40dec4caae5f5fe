/*
 * WPF user control code-behind whose constructor loads the paired XAML to build its content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.VesselPurchaseLedgerConsolidated
{
    public partial class VesPurchaseLedgerConsolidatedStartView : UserControl
    {
        public VesPurchaseLedgerConsolidatedStartView()
        {
            this.InitializeComponent();
        }
    }
}
