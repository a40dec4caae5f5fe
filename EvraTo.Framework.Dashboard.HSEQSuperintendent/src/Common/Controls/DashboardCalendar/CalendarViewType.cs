namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Controls.DashboardCalendar
{
    /// <summary>
    /// CalendarViewType <see cref="DashboardCalendarControl"/>
    /// </summary>
    public enum CalendarViewType
    {
        /// <summary>
        /// The daily
        /// </summary>
        Daily = 0,

        /// <summary>
        /// The weekly
        /// </summary>
        Weekly = 1,

        /// <summary>
        /// The bi weekly
        /// </summary>
        BiWeekly = 2,

        /// <summary>
        /// The monthly
        /// </summary>
        Monthly = 3
    }
}
