/*
 * Thruster types 0 to 6; Bow, Stern and BowAndStern are separate values.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum ThrusterType
    {
        Tunnel,
        Inline,
        Bow,
        BowAndStern,
        DuctFixed,
        Retractable,
        Stern,
    }
}
