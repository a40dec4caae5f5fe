/*
 * Lists the calendar view periods, numbered 0 to 3 in declared order from Daily to Monthly.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.Common.Controls.DashboardCalendar
{
    public enum CalendarViewType
    {
        Daily = 0,
        Weekly,
        BiWeekly,
        Monthly
    }
}
