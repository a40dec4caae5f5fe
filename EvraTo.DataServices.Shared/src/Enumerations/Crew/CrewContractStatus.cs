/*
 * Crew contract statuses; the default value 0 is Cancelled, not Draft.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewContractStatus
    {
        Cancelled,
        Rejected,
        Resigned,
        Draft,
    }
}
