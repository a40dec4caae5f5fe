/*
 * Reschedule decisions for a defect work order, in several spellings and letter cases, each a
 * separate value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DefectWorkOrderRescheduleStatus
    {
        REJECTED,
        APPROVED,
        Approved,
        Rejected,
        APROVE,
        Approve,
        ApproveRequestReschedule,
        PENDING,
        REJECT,
    }
}
