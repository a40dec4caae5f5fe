/*
 * Timesheet tracker statuses; the first five also carry a ShortCode attribute giving a one- or
 * two-letter code alongside the display name and key, and the remaining members carry no
 * attribute.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum TimesheetTrackerStatus
    {
        [EnumValueData(Name = "Export Pending", KeyValue = "GLAS00000031")]
        [ShortCode(ShortCode = "EP")]
        ExportPending = 0,
        [EnumValueData(Name = "Import Pending", KeyValue = "GLAS00000032")]
        [ShortCode(ShortCode = "IP")]
        ImportPending = 1,
        [EnumValueData(Name = "Review Pending", KeyValue = "GLAS00000033")]
        [ShortCode(ShortCode = "RP")]
        ReviewPending = 2,
        [EnumValueData(Name = "Approved", KeyValue = "GLAS00000034")]
        [ShortCode(ShortCode = "A")]
        Approved = 3,
        /// <summary>
        /// The member, display name and short code do not all say the same thing:
        /// RequestForRevision is shown as Revision In Progress with code RR, and its key jumps from
        /// 34 to 37.
        /// </summary>
        [EnumValueData(Name = "Revision In Progress", KeyValue = "GLAS00000037")]
        [ShortCode(ShortCode = "RR")]
        RequestForRevision = 4,
        AwaitingApproval = 5,
        AwaitingForApproval = 6,
        AwaitingReceiptFromOffice = 7,
        AwaitingSendToOffice = 8,
        Completed = 9,
        Draft = 10,
        Exported = 11,
        InProgress = 12,
        PREPARATION = 13,
        PendingExport = 14,
        RESEND = 15,
        RejectedByOfficePendingExport = 16,
        ReviewRequestPending = 17,
    }
}
