/*
 * Code-behind for a XAML view that adds no logic beyond loading markup.
 */
namespace EvraTo.Framework.Ledger.View.Start.VesselGeneralLedger
{
    /// <summary>
    /// Interaction logic for CreateConsolidatedJournalEntryView.xaml
    /// </summary>
    public partial class CreateConsolidatedJournalEntryView
    {
        #region Constructors and Destructors

        public CreateConsolidatedJournalEntryView()
        {
            // Creates the elements declared in the markup.
            this.InitializeComponent();
        }

        #endregion
    }
}
