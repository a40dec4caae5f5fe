using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    /// <summary>
    /// The report view of a database health record search, sent as its ReportViewId. The key is the
    /// member's number written as a string.
    /// </summary>
    public enum DatabaseHealthRecordViewType
    {
        [EnumValueData(KeyValue = "0")]
        None,
        [EnumValueData(KeyValue = "1")]
        Shore,
        [EnumValueData(KeyValue = "2")]
        Vessel,
    }
}
