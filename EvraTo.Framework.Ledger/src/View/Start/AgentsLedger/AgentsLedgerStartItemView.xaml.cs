namespace EvraTo.Framework.Ledger.View.Start.AgentsLedger
{
    /// <summary>
    /// This class is the UI component for to show the Model-AgentsLedgerStartItem
    /// </summary>
    public partial class AgentsLedgerStartItemView
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentsLedgerStartItemView"/> class.
        /// </summary>
        public AgentsLedgerStartItemView()
        {
            // Loads the toolbar, the filters, the invoice grid and the details panel, so the named
            // controls exist only after this call.
            InitializeComponent();
        }

        #endregion
    }
}
