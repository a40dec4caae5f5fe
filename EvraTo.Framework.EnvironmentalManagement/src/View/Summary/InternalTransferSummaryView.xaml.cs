namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// Interaction logic for InternalTransferSummaryView.xaml
    /// </summary>
    public partial class InternalTransferSummaryView
    {
        #region - - - - - - Constructor - - - - - -

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalTransferSummaryView"/> class.
        /// </summary>
        public InternalTransferSummaryView()  
        {
            // Builds the named elements from InternalTransferSummaryView.xaml; it must run before
            // any of those fields are read, or they stay null.
            this.InitializeComponent();
        }

        #endregion Constructor
    }
}
