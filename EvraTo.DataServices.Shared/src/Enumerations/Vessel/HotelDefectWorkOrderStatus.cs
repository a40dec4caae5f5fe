/*
 * Declares hotel defect and work order statuses. Members 0 to 7 carry an EnumValueData short code
 * and KeyValue, and members 8 to 34 carry none. Values run from 0 to 34 with no gaps and no
 * aliases.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Display names are short codes, not readable labels. Keys skip from GLAS00000013 to 000022,
    /// 000024 and 000025.
    /// </summary>
    public enum HotelDefectWorkOrderStatus
    {
        /// <summary>
        /// Zero is a real state here, so a default-initialised value reads as HotelDefect.
        /// </summary>
        [EnumValueData(Name = "HDEF", KeyValue = "GLAS00000009")]
        HotelDefect = 0,
        [EnumValueData(Name = "HWO", KeyValue = "GLAS00000010")]
        HotelWorkOrder = 1,
        [EnumValueData(Name = "CLS", KeyValue = "GLAS00000011")]
        Closed = 2,
        /// <summary>
        /// RJ and CP are also JobStatus codes, but there they map to GLAS00000018 and GLAS00000004,
        /// so a short code alone does not fix the key.
        /// </summary>
        [EnumValueData(Name = "RJ", KeyValue = "GLAS00000012")]
        Rejected = 3,
        [EnumValueData(Name = "CP", KeyValue = "GLAS00000013")]
        Completed = 4,
        [EnumValueData(Name = "RP", KeyValue = "GLAS00000022")]
        Reported = 5,
        [EnumValueData(Name = "RO", KeyValue = "GLAS00000024")]
        Reopened = 6,
        [EnumValueData(Name = "RS", KeyValue = "GLAS00000025")]
        Rescheduled = 7,
        APPROVE_SCHEDULED_WORK_ORDER = 8,
        AddedWorkDone = 9,
        AwaitingApproveReschedule = 10,
        /// <summary>
        /// Close = 11 is a separate value from Closed = 2 and has no attribute, so it yields no CLS
        /// code.
        /// </summary>
        Close = 11,
        CompleteWorkDone = 12,
        Draft = 13,
        Due = 14,
        FeedbackPending = 15,
        HDM_Completed = 16,
        InProgress = 17,
        Issued = 18,
        NotChecked = 19,
        OnHold = 20,
        Open = 21,
        Outstanding = 22,
        Overdue = 23,
        Pending = 24,
        PendingEngineer = 25,
        PendingVerification = 26,
        Removed = 27,
        ReportWorkDone = 28,
        WORK_ORDER_CLOSED_FOR_APPROVAL = 29,
        WorkCompleted = 30,
        Cancel = 31,
        /// <summary>
        /// Reopen = 32 likewise differs from Reopened = 6 and carries no RO code.
        /// </summary>
        Reopen = 32,
        ReportedWorkDone = 33,
        RescheduleRequest = 34,
    }
}
