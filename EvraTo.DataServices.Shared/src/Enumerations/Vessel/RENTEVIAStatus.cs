/*
 * RENTEVIA states 0 to 5; an unset value reads as Cancelled.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum RENTEVIAStatus
    {
        Cancelled,
        Completed,
        CompletedChangeOver,
        In,
        Out,
        StartChangeOver,
    }
}
