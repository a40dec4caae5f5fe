namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum DatabaseHealthRecordViewType
    {
        None,
        Shore,
        Vessel,
    }
}
