/*
 * Enum with a single member; Bunker has the value 0, so it is also the default.
 */
namespace EvraTo.DataServices.Shared.CommonServices
{
    public enum BunkeringType
    {
        Bunker,
    }
}
