/*
 * Defect planning filters by period or by status. OverDue (10) and Overdue (12) are separate
 * members, so each keeps its own value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DefectPlanningFilter
    {
        All,
        Next90Days,
        Awaiting,
        Completed,
        Due,
        InProgress,
        Next12Months,
        Next18Months,
        Next6Months,
        OnSchedule,
        OverDue,
        Remaining,
        Overdue,
    }
}
