namespace EvraTo.Framework.Ledger.View.Start.VesselPurchaseLedgerConsolidated.Invoices
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VesPurchaseLedgerConsInvoicesTabView.xaml
    /// </summary>
    public partial class VesPurchaseLedgerConsInvoicesTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VesPurchaseLedgerConsInvoicesTabView" /> class.
        /// </summary>
        public VesPurchaseLedgerConsInvoicesTabView()
        {
            // Loads the XAML markup and connects its named elements, so any code touching those
            // elements must run after this call.
            this.InitializeComponent();
        }
    }
}
