namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for ReviewRequestDialogView.xaml
    /// </summary>
    public partial class ReviewRequestDialogView
    {
        #region Constructor        
        /// <summary>
        /// Public Constructor
        /// </summary>
        public ReviewRequestDialogView()
        {
            // Builds the header, tab control and buttons from the XAML; TabControlDetail is empty
            // until tabs are added.
            InitializeComponent();
        }

        #endregion
    }
}
