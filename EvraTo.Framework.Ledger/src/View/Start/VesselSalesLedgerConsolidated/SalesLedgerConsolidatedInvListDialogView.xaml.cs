using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.VesselSalesLedgerConsolidated
{
    ///<summary>
    /// Interaction logic for SalesLedgerConsolidatedInvListDialogView.xaml
    ///</summary>
    public partial class SalesLedgerConsolidatedInvListDialogView : UserControl
    {
        ///<summary>
        ///Constructor
        ///</summary>
        public SalesLedgerConsolidatedInvListDialogView()
        {
            // Loads the XAML layout only; any filtering, totals or data loading must come from
            // bound data, since this constructor adds no behaviour beyond the markup.
            this.InitializeComponent();
        }
    }
}
