using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    /// <summary>
    /// The type of a failed replication record, sent as its FailedRecordTypeId. The key is the
    /// member's number written as a string.
    /// </summary>
    public enum FailedRecordType
    {
        [EnumValueData(KeyValue = "0")]
        Data,
        [EnumValueData(KeyValue = "1")]
        Schema,
    }
}
