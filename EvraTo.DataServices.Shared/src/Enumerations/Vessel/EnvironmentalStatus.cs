/*
 * Numbers the statuses used for environmental records, starting with underwater hull cleaning.
 * Members 0 to 6 carry keys, with All's key empty. Three later names, ALL, Reopened and PENDING,
 * are aliases that reuse the numbers and attributes of All, Reopen and Pending. The five E_
 * members after the region take implicit numbers.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// All has an empty key, so it matches no single stored status and stands for no filter.
    /// </summary>
    public enum EnvironmentalStatus
    {
        #region Underwater Hull Cleaning Status

        [EnumValueData(Name = "All", KeyValue = "")]
        All = 0,

        [EnumValueData(Name = "Pending", KeyValue = "GLAS00000002")]
        Pending = 1,

        [EnumValueData(Name = "Approval Pending", KeyValue = "GLAS00000012")]
        ApprovalPending = 2,

        [EnumValueData(Name = "Reopen", KeyValue = "GLAS00000029")]
        Reopen = 3,

        [EnumValueData(Name = "Approved", KeyValue = "GLAS00000001")]
        Approved = 4,

        [EnumValueData(Name = "Verified", KeyValue = "GLAS00000040")]
        Verified = 5,

        [EnumValueData(Name = "Deleted", KeyValue = "GLAS00000051")]
        Deleted = 6,
        /// <summary>
        /// ALL takes All's number 0, so no member holds 7, and turning 0 back into a name may give
        /// either All or ALL.
        /// </summary>
        [EnumValueData(Name = "All", KeyValue = "")]
        ALL = All,
        Accepted = 8,
        Acknowledge = 9,
        Active = 10,
        ApprovalInProgress = 11,
        ApprovalVerification = 12,
        Approve = 13,
        ApprovedNotSubmitted = 14,
        ApprovedPendingVerification = 15,
        Archived = 16,
        AwaitingCorrection = 17,
        AwaitingOfficeApproval = 18,
        AwaitingVerification = 19,
        CLOSED = 20,
        Cancelled = 21,
        Closed = 22,
        ClosedApproved = 23,
        Completed = 24,
        DRAFT = 25,
        Disapproved = 26,
        Done = 27,
        Draft = 28,
        Electronic = 29,
        ElectronicLogBookUsed = 30,
        ElectronicLogbookLocked = 31,
        Emrp = 32,
        Enabled = 33,
        EnvironmentalDocuments = 34,
        Event = 35,
        Executed = 36,
        Inactive = 37,
        Initial = 38,
        Initiated = 39,
        Modified = 40,
        NOTAPPROVED = 41,
        NOTSUBMITTED = 42,
        NO_ACTION_REQUIRED = 43,
        New = 44,
        None = 45,
        OA = 46,
        OP = 47,
        OPEN = 48,
        OR = 49,
        OU = 50,
        OV = 51,
        Open = 52,
        OutForApproval = 53,
        OwnerUpdatesRequested = 54,
        PageComplete = 55,
        PendingApproval = 56,
        PendingForApproval = 57,
        PendingForReview = 58,
        PendingForSubmission = 59,
        REJECTED = 60,
        REPORT_FILED = 61,
        REPORT_GENERATED = 62,
        /// <summary>
        /// ReOpen (63) differs from the keyed Reopen (3) only by case, so a case-insensitive parse
        /// can land on either. The same holds for CLOSED and Closed, DRAFT and Draft, and OPEN and
        /// Open.
        /// </summary>
        ReOpen = 63,
        Registered = 64,
        Reject = 65,
        Rejected = 66,
        /// <summary>
        /// Reopened is an alias for Reopen with the same key, which gives the number 3 a second
        /// name and leaves 67 unused.
        /// </summary>
        [EnumValueData(Name = "Reopen", KeyValue = "GLAS00000029")]
        Reopened = Reopen,
        ReturnedForRevision = 68,
        ReturnedtotheShipForFurtherActions = 69,
        RowStatus = 70,
        Saved = 71,
        SignOff = 72,
        Signed = 73,
        SignedOff = 74,
        Submitted = 75,
        SubmittedByVessel = 76,
        SubmittedForRework = 77,
        Unapproved = 78,
        UnderApprove = 79,
        Verify = 80,
        VesselApproved = 81,
        WaitingForApproval = 82,
        Waiting_For_Approval = 83,
        YetToSignOff = 84,
        YetToVerify = 85,
        [EnumValueData(Name = "Pending", KeyValue = "GLAS00000002")]
        PENDING = Pending,
        SUBMITTED = 87,
        SubmittedForApproval = 88,
        /// <summary>
        /// Waiting_for_Approval (89) differs from Waiting_For_Approval (83) only in case.
        /// </summary>
        Waiting_for_Approval = 89,

        #endregion
        /// <summary>
        /// These members have no written number, so each is one more than the member before:
        /// E_EnvironmentalEvent is 90 and E_ReOpened is 94. Any member added above them shifts all
        /// five.
        /// </summary>
        E_EnvironmentalEvent,
        E_ApprovalPending,
        E_VerificationPending,
        E_ApprovedVerification,
        E_ReOpened,
    }
}
