namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for ReviewRequestCompleteDialogView.xaml
    /// </summary>
    public partial class ReviewRequestCompleteDialogView
    {
        #region Constructor
        /// <summary>
        /// Public Constructor
        /// </summary>
        public ReviewRequestCompleteDialogView()
        {
            // Loads the XAML layout, so no header presenter, remark box or button exists until
            // after this call.
            InitializeComponent();
        }
        #endregion
    }
}
