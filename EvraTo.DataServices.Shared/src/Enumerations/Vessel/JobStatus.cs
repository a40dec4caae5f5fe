/*
 * Declares job and work order statuses. Values 0 to 17 carry an EnumValueData short code and a
 * GLAS KeyValue. CANCELLED and Canceled are aliases of Cancelled that carry the same attribute
 * data. Every other member, up to WorkOrderClosed = 109, carries no attribute, and values 25 and
 * 27 are left unused where the two aliases sit.
 */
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
        /// <summary>
        /// RP is also the code of HotelDefectWorkOrderStatus.Reported, whose key is GLAS00000022,
        /// so the short code alone does not give the key; RO and RS match that enum in the same way
        /// with different keys.
        /// </summary>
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
        /// <summary>
        /// Members from APVA = 18 on, apart from the two aliases, have no EnumValueData and so no
        /// short code or key.
        /// </summary>
        APVA = 18,
        AUCompleted = 19,
        Activated = 20,
        Active = 21,
        Approved = 22,
        AwaitingOfficeApproval = 23,
        AwaitingVesselApproval = 24,
        /// <summary>
        /// CANCELLED and Canceled equal Cancelled = 13 and repeat its CAN code and key, so a check
        /// for any one of the three names matches all three.
        /// </summary>
        [EnumValueData(Name = "CAN", KeyValue = "GLAS00000014")]
        CANCELLED = Cancelled,
        /// <summary>
        /// Cancel = 26 is not an alias: it is a separate value with no attribute, so it neither
        /// equals Cancelled nor yields CAN.
        /// </summary>
        Cancel = 26,
        [EnumValueData(Name = "CAN", KeyValue = "GLAS00000014")]
        Canceled = Cancelled,
        /// <summary>
        /// Carried = 28 leaves 25 and 27 unused, the positions taken by the two aliases.
        /// </summary>
        Carried = 28,
        ChiefOfficer = 29,
        /// <summary>
        /// Close = 30 differs from Closed = 4, and Complete = 32 and Completed = 33 differ from
        /// CompletedWorkOrder = 3; none of them has the CLS or CP code.
        /// </summary>
        Close = 30,
        ClosingWork = 31,
        Complete = 32,
        Completed = 33,
        DONE = 34,
        Deactivate = 35,
        DefectReadyToClose = 36,
        /// <summary>
        /// Deferred = 37 is separate from DeferredfromShip = 5 and DeferredApproved = 6.
        /// </summary>
        Deferred = 37,
        Deleted = 38,
        Due = 39,
        DueForApproval = 40,
        Final = 41,
        Finished = 42,
        HasProblem = 43,
        HasTransientOpenDefect = 44,
        InProcess = 45,
        InProgress = 46,
        InReview = 47,
        MocCompleted = 48,
        NEW = 49,
        NewHasProblem = 50,
        NotCompleted = 51,
        NotDue = 52,
        NotPerformed = 53,
        NotPlanned = 54,
        NotReceived = 55,
        NotStarted = 56,
        OnHold = 57,
        OnHucService = 58,
        Open = 59,
        OverProvidedLevel = 60,
        Overdue = 61,
        OverdueAfterFail = 62,
        OverdueAfterPass = 63,
        PENDINGCOMMENT = 64,
        PartiallyCompleted = 65,
        Pending = 66,
        PendingApproval = 67,
        PendingApprovalReschedule = 68,
        PendingApprovalRescheduleViaMOC = 69,
        PendingOfficeApproval = 70,
        PendingReschedule = 71,
        PendingUE = 72,
        PendingVesselApproval = 73,
        Planned = 74,
        Postponed = 75,
        PostponedCompleted = 76,
        PostponedOrDeferred = 77,
        Raised = 78,
        ReadyToClose = 79,
        RefreshRequired = 80,
        /// <summary>
        /// Rejected = 81 is separate from RejectReportWorkDone = 17 and has no RJ code.
        /// </summary>
        Rejected = 81,
        RejectedForClosure = 82,
        RejectedForUpdate = 83,
        RejectedReportedDone = 84,
        Released = 85,
        /// <summary>
        /// Reopen = 86 differs from ReOpenedWorkOrder = 14.
        /// </summary>
        Reopen = 86,
        ReportPerformance = 87,
        Reported = 88,
        ReportedDone = 89,
        ReportedPerformed_UARSigned = 90,
        Rescheduled = 91,
        ReschedulingRequest = 92,
        SQCompleted = 93,
        Scheduled = 94,
        SpecialJobs = 95,
        Started = 96,
        StatusChanged = 97,
        Submitted = 98,
        ToBeCompleted = 99,
        ToDo = 100,
        UPD = 101,
        Unplanned = 102,
        Unseen = 103,
        WaitingOnShipTechnician = 104,
        Waiting_For_Parts = 105,
        WorkCompleted = 106,
        WorkDone = 107,
        WorkInProgress = 108,
        /// <summary>
        /// WorkOrderClosed = 109 is the highest value and differs from Closed = 4.
        /// </summary>
        WorkOrderClosed = 109,
    }
}
