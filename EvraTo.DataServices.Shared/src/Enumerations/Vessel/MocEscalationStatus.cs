/*
 * Approved (0) and Approve (4) are separate members, and so are Rejected (1) and Reject (5).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum MocEscalationStatus
    {
        Approved,
        Rejected,
        Pending,
        Initiated,
        Approve,
        Reject,
        Requested,
    }
}
