namespace EvraTo.Framework.GrossPayroll.View.Lookups
{
    /// <summary>
    /// The chart detail accounts tree lookup view.
    /// </summary>
    public partial class ChartDetailAccountsTreeLookupView
    {
        #region [Constructor]

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartDetailAccountsTreeLookupView"/> class.
        /// </summary>
        public ChartDetailAccountsTreeLookupView()
        {
            // Loads the read-only account tree and its selection behavior, which must exist before
            // any selection is read.
            this.InitializeComponent();            
        }

        #endregion        
    }
}
