/*
 * Workflow states of weekly minutes, listed alphabetically, so implicit values follow the
 * alphabet, not the workflow: Draft is 5, Open 7.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum WeeklyMinutesStatus
    {
        Acknowledged,
        Agreed,
        Approved,
        Completed,
        Disagreed,
        Draft,
        Incomplete,
        Open,
        Submitted,
    }
}
