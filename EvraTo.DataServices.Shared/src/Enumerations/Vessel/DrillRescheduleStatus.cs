/*
 * Drill reschedule states 0 to 4; an unset value reads as Approved (0).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DrillRescheduleStatus
    {
        Approved,
        Reject,
        ApprovedRescheduled,
        Pending,
        PendingApproval,
    }
}
