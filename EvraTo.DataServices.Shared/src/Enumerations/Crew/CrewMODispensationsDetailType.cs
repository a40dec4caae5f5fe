/*
 * Dispensation detail types numbered 1 to 3; the default 0 names no member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewMODispensationsDetailType
    {
        TAS = 1,
        ActiveOnboard = 2,
        ExpiringExpired = 3,
    }
}
