namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign.Enumerations
{
    /// <summary>
    /// DrillAndCampaignActivityCategoryType
    /// </summary>
    internal enum DrillCampaignActivityCategoryType
    {
        /// <summary>
        /// The not planned
        /// </summary>
        NotPlanned = 0,

        /// <summary>
        /// The due
        /// </summary>
        Due,

        /// <summary>
        /// The overdue
        /// </summary>
        Overdue,

        /// <summary>
        /// The request reschedule
        /// </summary>
        RescheduleRequested
    }
}
