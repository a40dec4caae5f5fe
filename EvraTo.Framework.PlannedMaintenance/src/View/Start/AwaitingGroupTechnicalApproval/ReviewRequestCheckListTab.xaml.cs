namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for ReviewRequestCheckListTab.xaml
    /// </summary>
    public partial class ReviewRequestCheckListTab
    {
        #region Constructor        
        /// <summary>
        /// Public Constructor
        /// </summary>
        public ReviewRequestCheckListTab()
        {
            // Creates the checklist, remarks box and vessel grid from the XAML; members are null
            // until this call has run.
            InitializeComponent();
        }

        #endregion
    }
}
