/*
 * Crew expense line statuses; the default value 0 is Corrected, not Valid.
 */
namespace EvraTo.DataServices.Shared.Enumerations
{
    public enum CrewExpenseLineStatus
    {
        Corrected,
        Rejected,
        Valid,
    }
}
