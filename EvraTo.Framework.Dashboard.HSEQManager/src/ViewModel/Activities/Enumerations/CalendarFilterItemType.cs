/*
 * Lists calendar filter periods 0 to 3, with the same names and values as CalendarViewType.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Enumerations
{
    public enum CalendarFilterItemType
    {
        Daily = 0,
        Weekly,
        BiWeekly,
        Monthly
    }
}
