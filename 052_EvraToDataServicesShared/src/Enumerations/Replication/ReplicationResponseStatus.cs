namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum ReplicationResponseStatus
    {
        Success,
    }
}
