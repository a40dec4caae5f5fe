namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations
{
    /// <summary>
    /// ActivityCategoryType <see cref="MarineSuperintendentActivitiesViewModel"/> child items
    /// </summary>
    internal enum ActivityCategoryType
    {
        /// <summary>
        /// The recent inspections
        /// </summary>
        RecentInspections = 0,

        /// <summary>
        /// The overdue inspections
        /// </summary>
        OverdueInspections,

        /// <summary>
        /// The open findings
        /// </summary>
        OpenFindings,

        /// <summary>
        /// The overdue findings
        /// </summary>
        OverdueFindings,

        /// <summary>
        /// The never done
        /// </summary>
        NeverDone,

        /// <summary>
        /// The due inspections
        /// </summary>
        DueInspections,

        /// <summary>
        /// The calendar
        /// </summary>
        Calendar
    }
}
