/*
 * Code-behind whose only work is loading the view's markup.
 */
namespace EvraTo.Framework.Ledger.View.Start.VesselGeneralLedger
{
    /// <summary>
    /// Interaction logic for ConsolidatedLedgerTabView.xaml
    /// </summary>
    public partial class ConsolidatedLedgerTabView
    {
        #region Constructors and Destructors

        public ConsolidatedLedgerTabView()
        {
            // Builds the declared element tree; without this call the view shows nothing.
            this.InitializeComponent();
        }

        #endregion
    }
}
