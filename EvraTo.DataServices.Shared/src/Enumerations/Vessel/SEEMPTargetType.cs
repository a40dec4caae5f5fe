/*
 * Numeric is the only member, so every default value is Numeric.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum SEEMPTargetType
    {
        Numeric,
    }
}
