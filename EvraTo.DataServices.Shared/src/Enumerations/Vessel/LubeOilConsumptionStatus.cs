/*
 * Lube oil consumption states 0 to 11; APPROVED (0) and Approved (1) differ only by case, as do
 * SUBMITTED (10) and Submitted (11).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum LubeOilConsumptionStatus
    {
        APPROVED,
        Approved,
        Completed,
        Draft,
        InProgress,
        InTransit,
        NOTSUBMITTED,
        NotStarted,
        Opening,
        REOPEN,
        SUBMITTED,
        Submitted,
    }
}
