/*
 * Declares inspection manager report statuses; the first four values carry an EnumValueData Name
 * and KeyValue, and values 4 to 19 carry none.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Keys GLAS00000045 to 000048 follow the member order, with Reopen last at 3.
    /// </summary>
    public enum InspectionManagerReportStatus
    {
        [EnumValueData(Name = "Original Report", KeyValue = "GLAS00000045")]
        OriginalReport = 0,
        [EnumValueData(Name = "Report And Review Office", KeyValue = "GLAS00000046")]
        ReportAndReviewOffice = 1,
        [EnumValueData(Name = "Report Complete", KeyValue = "GLAS00000047")]
        ReportComplete = 2,
        [EnumValueData(Name = "Reopen", KeyValue = "GLAS00000048")]
        Reopen = 3,
        /// <summary>
        /// CLOSED, Complete and Completed are distinct values with no attribute, separate from
        /// ReportComplete = 2, so none of them reads as Report Complete.
        /// </summary>
        CLOSED = 4,
        Complete = 5,
        Completed = 6,
        Final = 7,
        ManagerReviewedFromOffice = 8,
        ManagerReviewedToOffice = 9,
        Original = 10,
        Pending = 11,
        ReportDraft = 12,
        ReturnedForUpdate = 13,
        Reviewed = 14,
        STQC = 15,
        Saved = 16,
        Submitted = 17,
        SubmittedToOffice = 18,
        Finalize = 19,
    }
}
