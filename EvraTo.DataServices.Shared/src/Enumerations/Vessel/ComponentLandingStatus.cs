/*
 * Landing states of a component: Assigned (0) or RunningHours (1).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum ComponentLandingStatus
    {
        Assigned,
        RunningHours,
    }
}
