/*
 * Job statuses numbered from 1, so 0 matches no member. Members 1 to 8 carry keys GLAS00000044 to
 * GLAS00000051 in value order, and 9 to 37 carry no attribute.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum TorvalixJobStatus : int
    {
        [DataAttributes.EnumValueData(Name = "Planned", KeyValue = "GLAS00000044")]
        Planned = 1,

        [DataAttributes.EnumValueData(Name = "Submit for approval", KeyValue = "GLAS00000045")]
        SubmitForApproval = 2,

        [DataAttributes.EnumValueData(Name = "Partial Approved", KeyValue = "GLAS00000046")]
        PartialApproved = 3,

        [DataAttributes.EnumValueData(Name = "Approved", KeyValue = "GLAS00000047")]
        Approved = 4,

        [DataAttributes.EnumValueData(Name = "Rejected", KeyValue = "GLAS00000048")]
        Rejected = 5,

        [DataAttributes.EnumValueData(Name = "Re-opened", KeyValue = "GLAS00000049")]
        ReOpened = 6,

        /// <summary>
        /// The display names for Cancelled and Closed end with a trailing space, so comparing them
        /// with trimmed text will not match.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Cancelled ", KeyValue = "GLAS00000050")]
        Cancelled = 7,

        [DataAttributes.EnumValueData(Name = "Closed ", KeyValue = "GLAS00000051")]
        Closed = 8,
        AwaitingAmendments = 9,
        AwaitingNoticeOfAmendment = 10,
        AwaitingVerification = 11,
        CancelByOffice = 12,
        ClosedOut = 13,
        Draft = 14,
        /// <summary>
        /// Several unkeyed names repeat another member in a different spelling, e.g. InProgress
        /// (15) and In_Progress (16), Partial_Approved (20) beside PartialApproved (3), and
        /// Re_Opened (25) and Reopened (28) beside ReOpened (6). Each is its own value.
        /// </summary>
        InProgress = 15,
        In_Progress = 16,
        LessonsLearned = 17,
        New = 18,
        NotStarted = 19,
        Partial_Approved = 20,
        PendingApproval = 21,
        PendingForApproval = 22,
        Posted = 23,
        Proposed = 24,
        Re_Opened = 25,
        ReadyForApproval = 26,
        ReadyForApprovalLater = 27,
        Reopened = 28,
        Returned = 29,
        Reviewed = 30,
        RevisionReady = 31,
        Sent_for_Approval = 32,
        Submitted = 33,
        TorvalixOfficeRAAwaitApproval = 34,
        TorvalixPendingOfficeRAApproval = 35,
        TorvalixRAReOpened = 36,
        Waive = 37,
    }
}
