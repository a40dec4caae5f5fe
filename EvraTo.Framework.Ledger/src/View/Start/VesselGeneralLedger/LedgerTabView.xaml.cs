/*
 * Code-behind for a XAML view with no logic besides loading its markup.
 */
namespace EvraTo.Framework.Ledger.View.Start.VesselGeneralLedger
{
    /// <summary>
    /// Interaction logic for LedgerTabView.xaml
    /// </summary>
    public partial class LedgerTabView
    {
        #region Constructors and Destructors

        public LedgerTabView()
        {
            // Builds the markup's element tree.
            this.InitializeComponent();
        }

        #endregion
    }
}
