using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    public enum FailedRecordStatus
    {
        [EnumValueData(KeyValue = "5")]
        Error,

        [EnumValueData(KeyValue = "6")]
        Failed,

        Unprocessed,

        Resubmitted,

        Ignored,

        Reflagged,

        Processed,

        Archived,

        IgnoredArchived,

        Insert,

        Modify,
    }
}
