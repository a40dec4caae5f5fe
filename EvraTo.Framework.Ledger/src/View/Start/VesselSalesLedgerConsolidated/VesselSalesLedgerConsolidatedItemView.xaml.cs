/*
 * Code-behind for a WPF user control; construction loads its XAML-defined layout via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.VesselSalesLedgerConsolidated
{
    public partial class VesselSalesLedgerConsolidatedItemView : UserControl
    {
        public VesselSalesLedgerConsolidatedItemView()
        {
            this.InitializeComponent();
        }
    }
}
