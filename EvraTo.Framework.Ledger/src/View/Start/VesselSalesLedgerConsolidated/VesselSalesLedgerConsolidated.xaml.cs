/*
 * Backs a WPF user control; the constructor builds its visual tree from the matching XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.VesselSalesLedgerConsolidated
{
    public partial class VesselSalesLedgerConsolidated : UserControl
    {
        public VesselSalesLedgerConsolidated()
        {
            this.InitializeComponent();
        }
    }
}
