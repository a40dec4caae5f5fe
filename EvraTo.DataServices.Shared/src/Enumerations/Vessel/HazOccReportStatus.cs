/*
 * Declares the HazOcc report status values and ties five of them, DR to Cl, to a display Name and
 * a KeyValue through EnumValueData. Every later member that carries the attribute is an alias
 * equal to one of those five and repeats its Name and KeyValue exactly. A value therefore resolves
 * to the same attribute data whichever of its names is used. Members from 6 up carry no attribute,
 * so they have neither a display name nor a key.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Numeric values run 1 to 5 with no zero member, so a default-initialised field holds no named
    /// status. Key values are not in numeric order; for example IR maps to INCMAN000003 and AIP to
    /// INCMAN000002.
    /// </summary>
    public enum HazOccReportStatus
    {
        [EnumValueData(Name = "Draft", KeyValue = "INCMAN000001")]
        DR = 1,
        [EnumValueData(Name = "In Review", KeyValue = "INCMAN000003")]
        IR = 2,
        [EnumValueData(Name = "Actions In Progress", KeyValue = "INCMAN000002")]
        AIP = 3,
        [EnumValueData(Name = "Actions Signed Off", KeyValue = "INCMAN000005")]
        ASO = 4,
        [EnumValueData(Name = "Closed", KeyValue = "INCMAN000004")]
        Cl = 5,
        /// <summary>
        /// Values 6, 7 and 8 have no EnumValueData, so they yield no Name or KeyValue.
        /// </summary>
        ActionRequired = 6,
        Approved = 7,
        AwaitingClosure = 8,
        [EnumValueData(Name = "Closed", KeyValue = "INCMAN000004")]
        CLOSED = Cl,
        [EnumValueData(Name = "Closed", KeyValue = "INCMAN000004")]
        Close = Cl,
        [EnumValueData(Name = "Closed", KeyValue = "INCMAN000004")]
        Closed = Cl,
        /// <summary>
        /// ClosedAddedChanged = 12 leaves 9 to 11 unused, the places where the aliases sit; 13, 15,
        /// 16 and 18 are left unused the same way further down.
        /// </summary>
        ClosedAddedChanged = 12,
        [EnumValueData(Name = "Closed", KeyValue = "INCMAN000004")]
        Completed = Cl,
        CompletedWithComment = 14,
        [EnumValueData(Name = "Draft", KeyValue = "INCMAN000001")]
        DRAFT = DR,
        [EnumValueData(Name = "Draft", KeyValue = "INCMAN000001")]
        Draft = DR,
        FinalSave = 17,
        [EnumValueData(Name = "In Review", KeyValue = "INCMAN000003")]
        InReview = IR,
        InvestigationReviewPending = 19,
        OfficeReview = 20,
        Open = 21,
        OpenReport = 22,
        Pending = 23,
        PendingClosure = 24,
        REJECTED = 25,
        Raised = 26,
        ReOpen = 27,
        RefferedForClosure = 28,
        Reopened = 29,
        ReportClosed = 30,
        ReportCreated = 31,
        ReportInReview = 32,
        ReportReviewed = 33,
        Send = 34,
    }
}
