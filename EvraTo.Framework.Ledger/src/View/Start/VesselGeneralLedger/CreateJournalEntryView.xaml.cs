/*
 * Code-behind whose constructor just turns the view's markup into live elements.
 */
namespace EvraTo.Framework.Ledger.View.Start.VesselGeneralLedger
{
    /// <summary>
    /// Interaction logic for CreateJournalEntryView.xaml
    /// </summary>
    public partial class CreateJournalEntryView
    {
        #region Constructors and Destructors

        public CreateJournalEntryView()
        {
            // Skipping this leaves the view with no content.
            this.InitializeComponent();
        }

        #endregion
    }
}
