/*
 * PMS request states, valued 0 to 20 by declaration order. Approved (0) and APPROVED (12) differ
 * only by case, as do Rejected (2) and REJECTED (17); Reject (10) is a third, separate member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum PMSRequestStatus
    {
        Approved,
        Pending,
        Rejected,
        AwaitingGroupTechManagerApprove,
        Closure,
        Edited,
        JobDetailsChange,
        LibraryUpdates,
        SuperintendentApproval,
        Open,
        Reject,
        ApprovedbySuperintendent,
        APPROVED,
        ApprovalAwaited,
        AwaitingApproval,
        InProgress,
        NotRequested,
        REJECTED,
        Submitted,
        WaitingForTechnicalApproval,
        PendingApproval,
    }
}
