/*
 * Code-behind for a WPF user control whose content is declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.VesselSalesLedgerConsolidated
{
    ///<summary>
    /// Interaction logic for SalesLedgerConsolidatedInvoicesTabView.xaml
    ///</summary>
    public partial class SalesLedgerConsolidatedInvoicesTabView : UserControl
    {
        public SalesLedgerConsolidatedInvoicesTabView()
        {
            // Loads the content declared in the XAML; without this call the control shows nothing.
            this.InitializeComponent();
        }
    }
}
