/*
 * Lists status values numbered 0 to 100. The members from 0 to 16 carry EnumValueData captions and
 * coded key values, and every member from A at 17 onward has no attribute. All members are
 * numbered explicitly, so their order in the source never sets their values.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum MOCStatus
    {
        /// <summary>
        /// No member uses 2, so casting 2 to MOCStatus gives an unnamed value. GLAS00000001 is also
        /// the key of Draft in InspectionMaintainerStatus, so a key value alone does not show which
        /// enum it belongs to.
        /// </summary>
        [EnumValueData(Name = "Request for Change", KeyValue = "GLAS00000001")]
        RequestforChange = 1,
        [EnumValueData(Name = "Approval Pending", KeyValue = "GLAS00000188")]
        ApprovalPending = 3,
        [EnumValueData(Name = "Office Approval Pending", KeyValue = "GLAS00000189")]
        OfficeApprovalPending = 4,
        /// <summary>
        /// The caption "ChangeApproved" has no space, unlike the other captions in this block.
        /// </summary>
        [EnumValueData(Name = "ChangeApproved", KeyValue = "GLAS00000190")]
        ChangeApproved = 5,
        [EnumValueData(Name = "Rejected", KeyValue = "GLAS00000008")]
        Rejected = 6,
        /// <summary>
        /// Key values do not follow the enum numbers. RAMapped at 7 uses GLAS00000003, while
        /// FinalChangeApproved at 11 uses GLAS00000002.
        /// </summary>
        [EnumValueData(Name = "RA Mapped", KeyValue = "GLAS00000003")]
        RAMapped = 7,
        [EnumValueData(Name = "Reopen", KeyValue = "GLAS00000009")]
        Reopen = 8,
        [EnumValueData(Name = "Escalated", KeyValue = "GLAS00000191")]
        Escalated = 9,
        [EnumValueData(Name = "Final Approval Pending", KeyValue = "GLAS00000033")]
        FinalApprovalPending = 10,
        [EnumValueData(Name = "Final Change Approved", KeyValue = "GLAS00000002")]
        FinalChangeApproved = 11,
        [EnumValueData(Name = "Cancelled", KeyValue = "GLAS00000034")]
        Cancelled = 12,
        [EnumValueData(Name = "Implementation Recorded", KeyValue = "GLAS00000028")]
        ImplementationRecorded = 13,
        [EnumValueData(Name = "Change Implemented", KeyValue = "GLAS00000006")]
        ChangeImplemented = 14,
        [EnumValueData(Name = "Closed", KeyValue = "GLAS00000007")]
        Closed = 15,
        /// <summary>
        /// Planned is declared after Closed but holds 0, which makes it the default value of
        /// MOCStatus.
        /// </summary>
        [EnumValueData(Name = "Planned", KeyValue = "GLAS00000195")]
        Planned = 0,
        [EnumValueData(Name = "Deleted", KeyValue = "GLAS00000211")]
        Deleted = 16,
        /// <summary>
        /// Several names here differ only in form or case: Reopen (8), ReOpen (80) and Reopened
        /// (85), or Rejected (6) and Reject (83). Enum.Parse matches names case-sensitively unless
        /// ignoreCase is set, so "Reopen" and "ReOpen" resolve to different members with different
        /// numbers.
        /// </summary>
        A = 17,
        Active = 18,
        AllTasksReady = 19,
        Approval = 20,
        ApprovalToProceed = 21,
        Approve = 22,
        Approved = 23,
        ApprovedWithChanges = 24,
        Awaiting = 25,
        AwaitingApproval = 26,
        BeingRaised = 27,
        C = 28,
        CM = 29,
        CancelVerfication = 30,
        ChangePlanned = 31,
        CheckCompleted = 32,
        Close = 33,
        CompleteRequest = 34,
        CompleteRequestApproved = 35,
        CompleteRequestCancelled = 36,
        CompleteRequestRejected = 37,
        Completed = 38,
        DirectClose = 39,
        Draft = 40,
        E = 41,
        ExpiredPendingFurtherAction = 42,
        ExtendedVerbally = 43,
        FAP = 44,
        FCA = 45,
        FinalApprove = 46,
        FinalApproved = 47,
        Followup = 48,
        IM = 49,
        IMA = 50,
        IPProgress = 51,
        Implement = 52,
        Implementation = 53,
        Implemented = 54,
        InProgress = 55,
        InReview = 56,
        Incomplete = 57,
        MOCCancelled = 58,
        ManagementReview = 59,
        MoveToDraft = 60,
        New = 61,
        NoLinkedMaintenanceTasks = 62,
        OnHold = 63,
        Open = 64,
        Overdue = 65,
        Pending = 66,
        PendingApproval = 67,
        PendingClosure = 68,
        PendingClosureVO = 69,
        PendingInitialApproval = 70,
        PendingShore = 71,
        PendingVessel = 72,
        Planning = 73,
        R = 74,
        RI = 75,
        RM = 76,
        RMA = 77,
        RMRR = 78,
        RO = 79,
        ReOpen = 80,
        Recheck = 81,
        Recorded = 82,
        Reject = 83,
        RejectedByFleet = 84,
        Reopened = 85,
        Review = 86,
        Revision = 87,
        RevisionVessel = 88,
        Rollback = 89,
        Scheduled = 90,
        SecondApprovalReady = 91,
        Submitted = 92,
        SubmittedForApproval = 93,
        Superseded = 94,
        ToClosePending = 95,
        Updated = 96,
        VerifyTask = 97,
        Waiting = 98,
        Withdrawn = 99,
        WorkCompletedApprovalPending = 100,
    }
}
