/*
 * Enum with no explicit values, so Internet is 0, Satellite 1, Incoming 2 and Outgoing 3.
 */
namespace EvraTo.Contracts.Custom.Replication
{
    public enum VesselTransportType
    {
        Internet,
        Satellite,
        Incoming,
        Outgoing,
    }
}
