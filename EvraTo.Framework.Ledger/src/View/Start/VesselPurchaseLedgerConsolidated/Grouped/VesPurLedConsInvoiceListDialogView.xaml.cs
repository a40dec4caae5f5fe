/*
 * Code-behind for a WPF user control whose only logic is the constructor, which calls
 * InitializeComponent to build the element tree defined in the matching XAML markup.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.Ledger.View.Start.VesselPurchaseLedgerConsolidated.Grouped
{
    /// <summary>
    /// Interaction logic for VesPurLedConsInvoiceListDialogView.xaml
    /// </summary>
    public partial class VesPurLedConsInvoiceListDialogView : UserControl
    {
        public VesPurLedConsInvoiceListDialogView()
        {
            InitializeComponent();
        }
    }
}
