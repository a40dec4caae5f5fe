using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    /// <summary>
    /// The status of an outgoing package, kept as its status id. The key is the member's number
    /// written as a string.
    /// </summary>
    public enum PackageOutStatus
    {
        [EnumValueData(KeyValue = "0")]
        Completed,
        [EnumValueData(KeyValue = "1")]
        Loading,
        [EnumValueData(KeyValue = "2")]
        PACKAGE_FAILED,
        [EnumValueData(KeyValue = "3")]
        PACKAGE_NOT_CREATED,
        [EnumValueData(KeyValue = "4")]
        PkgConfirmed,
        [EnumValueData(KeyValue = "5")]
        SENDING,
        [EnumValueData(KeyValue = "6")]
        Validated,
        [EnumValueData(KeyValue = "7")]
        ValidationWarning,
    }
}
