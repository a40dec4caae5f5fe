/*
 * Eform report states 0 to 6; Draft (2), InDraft (3) and ReportEformDraft (4) are distinct.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum ReportEformStatus
    {
        Completed,
        Done,
        Draft,
        InDraft,
        ReportEformDraft,
        Pending,
        Submitted,
    }
}
