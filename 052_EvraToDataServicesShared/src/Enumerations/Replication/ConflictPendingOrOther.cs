namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum ConflictPendingOrOther
    {
        Other,
        Pending,
    }
}
