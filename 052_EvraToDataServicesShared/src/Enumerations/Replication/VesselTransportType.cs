namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum VesselTransportType
    {
        Internet,
        Satellite,
        Incoming,
        Outgoing,
    }
}
