namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// Interaction logic for MachineryDischargeSummaryView.xaml
    /// </summary>
    public partial class MachineryDischargeSummaryView
    {
        #region - - - - - - Constructor - - - - - -

        /// <summary>
        /// Initializes a new instance of the <see cref="MachineryDischargeSummaryView"/> class.
        /// </summary>
        public MachineryDischargeSummaryView()
        {
            // Loads MachineryDischargeSummaryView.xaml and assigns its named fields; code that
            // reads them must come after this call.
            this.InitializeComponent();
        }

        #endregion Constructor
    }
}
