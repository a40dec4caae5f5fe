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
    }
}
