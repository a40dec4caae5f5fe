/*
 * Lists crew allowance statuses. Values 0 to 3 carry a display name and key, APPROVED aliases
 * Approved (2), and the unattributed members run from 5 to 10.
 */
using EvraTo.DataServices.Shared.DataAttributes;
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum CrewAllowanceStatus
    {
        [EnumValueData(Name = "Timesheet Approved", KeyValue = "GLAS00000039")]
        TimesheetApproved,
        /// <summary>
        /// Displays as "Review Pending", although the member is named ApprovalPending.
        /// </summary>
        [EnumValueData(Name = "Review Pending", KeyValue = "GLAS00000040")]
        ApprovalPending,
        [EnumValueData(Name = "Approved", KeyValue = "GLAS00000042")]
        Approved,
        [EnumValueData(Name = "Revision In Progress", KeyValue = "GLAS00000041")]
        RevisionInProgress,
        [EnumValueData(Name = "Approved", KeyValue = "GLAS00000042")]
        APPROVED = Approved,
        /// <summary>
        /// Numbered 5, so value 4 has no member and Enum.IsDefined reports false for it.
        /// </summary>
        ApprovedCompleted = 5,
        Draft = 6,
        FILLED = 7,
        INPROGRESS = 8,
        NEW = 9,
        RevisionRequested = 10,
    }
}
