/*
 * An internal enum of activity categories, numbered 0 to 7 in declared order with Calendar last.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Enumerations
{
    enum ActivityCategoryType
    {
        OpenInspections = 0,
        RecentInspections,
        OverdueInspections,
        OpenFindings,
        OverdueFindings,
        NeverDone,
        DueInspections,
        Calendar
    }
}
