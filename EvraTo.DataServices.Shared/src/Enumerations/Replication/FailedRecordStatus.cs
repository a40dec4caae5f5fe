using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    /// <summary>
    /// The status of a failed replication record, kept as its FailedRecordStatusId. The key is the
    /// member's number plus 5, as a conflict rule's ids show (5 is Error, 6 is Failed).
    /// </summary>
    public enum FailedRecordStatus
    {
        [EnumValueData(KeyValue = "5")]
        Error,

        [EnumValueData(KeyValue = "6")]
        Failed,

        [EnumValueData(KeyValue = "7")]
        Unprocessed,

        [EnumValueData(KeyValue = "8")]
        Resubmitted,

        [EnumValueData(KeyValue = "9")]
        Ignored,

        [EnumValueData(KeyValue = "10")]
        Reflagged,

        [EnumValueData(KeyValue = "11")]
        Processed,

        [EnumValueData(KeyValue = "12")]
        Archived,

        [EnumValueData(KeyValue = "13")]
        IgnoredArchived,

        [EnumValueData(KeyValue = "14")]
        Insert,

        [EnumValueData(KeyValue = "15")]
        Modify,
    }
}
