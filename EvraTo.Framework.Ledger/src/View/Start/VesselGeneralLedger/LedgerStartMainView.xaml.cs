/*
 * Code-behind for a XAML view that only loads its markup when constructed.
 */
namespace EvraTo.Framework.Ledger.View.Start.VesselGeneralLedger
{
    /// <summary>
    /// Interaction logic for LedgerStartMainView.xaml
    /// </summary>
    public partial class LedgerStartMainView
    {
        #region Constructors and Destructors

        public LedgerStartMainView()
        {
            // Instantiates the elements the markup declares.
            InitializeComponent();
        }

        #endregion
    }
}
