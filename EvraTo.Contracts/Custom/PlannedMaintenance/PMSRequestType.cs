/*
 * Names request kinds. Values count up from zero in the listed order, so DeleteWorkOrder is the
 * default and reordering the members shifts stored numbers.
 */
namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    public enum PMSRequestType
    {
        DeleteWorkOrder,
        AdditionalRequest,
        ComponentModification,
        Manual,
        RequestId,
        WorkOrder,
        Edit,
        IntervalChange,
        JOBREQUEST,
        Job,
        JobControl,
        ManualWorkOrder,
        SEATEC,
        WorkOrderRequest,
    }
}
