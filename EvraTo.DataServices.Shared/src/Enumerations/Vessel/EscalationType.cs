/*
 * Escalation kinds 0 to 3; an unset value reads as Escalate (0).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum EscalationType
    {
        Escalate,
        MOCLevel1,
        MOCLevel2,
        RaiseExternally,
    }
}
