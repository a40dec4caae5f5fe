namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum FailedRecordType
    {
        Data,
        Schema,
    }
}
