using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Display names are short codes. Keys GLAS00000001 to 000018 run in member order. The same
    /// keys are reused in HotelDefectWorkOrderStatus, InspectionMaintainerStatus,
    /// LogbookSetupStatus and MOCStatus with other meanings.
    /// </summary>
    public enum JobStatus
    {
        /// <summary>
        /// Zero is ScheduledJob, so an unset status reads as a scheduled job.
        /// </summary>
        [EnumValueData(Name = "SJ/ST", KeyValue = "GLAS00000001")]
        ScheduledJob = 0,
        [EnumValueData(Name = "WO", KeyValue = "GLAS00000002")]
        WorkOrder = 1,
        [EnumValueData(Name = "RP", KeyValue = "GLAS00000003")]
        ReportedWorkOrder = 2,
        [EnumValueData(Name = "CP", KeyValue = "GLAS00000004")]
        CompletedWorkOrder = 3,
        [EnumValueData(Name = "CLS", KeyValue = "GLAS00000005")]
        Closed = 4,
        [EnumValueData(Name = "SDEF", KeyValue = "GLAS00000006")]
        DeferredfromShip = 5,
        [EnumValueData(Name = "ADEF", KeyValue = "GLAS00000007")]
        DeferredApproved = 6,
        [EnumValueData(Name = "SWO", KeyValue = "GLAS00000008")]
        ShipsWorkOrder = 7,
        /// <summary>
        /// The display code "UShor" stands as given.
        /// </summary>
        [EnumValueData(Name = "UShor", KeyValue = "GLAS00000009")]
        UnplannedTaskShoreStaff = 8,
        [EnumValueData(Name = "RLP", KeyValue = "GLAS00000010")]
        MovetoLayupRequest = 9,
        [EnumValueData(Name = "ALP", KeyValue = "GLAS00000011")]
        ApprovedLayup = 10,
        [EnumValueData(Name = "RDD", KeyValue = "GLAS00000012")]
        MovetoDrydockRequest = 11,
        [EnumValueData(Name = "ADD", KeyValue = "GLAS00000013")]
        ApprovedDrydock = 12,
        [EnumValueData(Name = "CAN", KeyValue = "GLAS00000014")]
        Cancelled = 13,
        [EnumValueData(Name = "RO", KeyValue = "GLAS00000015")]
        ReOpenedWorkOrder = 14,
        [EnumValueData(Name = "RS", KeyValue = "GLAS00000016")]
        RescheduleRequested = 15,
        [EnumValueData(Name = "DWO", KeyValue = "GLAS00000017")]
        DefectWorkOrder = 16,
        /// <summary>
        /// The RJ code matches HotelDefectWorkOrderStatus.Rejected, but the key differs.
        /// </summary>
        [EnumValueData(Name = "RJ", KeyValue = "GLAS00000018")]
        RejectReportWorkDone = 17,
    }
}
