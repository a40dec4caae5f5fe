namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum TransportType
    {
        Satcom,
        ftp,
        vsat,
        AllTransport,
        ChangeReady,
    }
}
