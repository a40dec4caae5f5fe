namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations
{
    /// <summary>
    /// CalendarFilterItemType
    /// </summary>
    public enum CalendarFilterItemType
    {
        /// <summary>
        /// The daily
        /// </summary>
        Daily = 0,

        /// <summary>
        /// The weekly
        /// </summary>
        Weekly,

        /// <summary>
        /// The bi weekly
        /// </summary>
        BiWeekly,

        /// <summary>
        /// The monthly
        /// </summary>
        Monthly
    }
}
