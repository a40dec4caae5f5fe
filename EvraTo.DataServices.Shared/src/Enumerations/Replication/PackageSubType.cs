using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    /// <summary>
    /// The sub type of a replication package, kept as its sub type id. The key is the id that the
    /// package tracking reads (PackageOut is 1, FileOut 2, Resend 3); Log and Normal, which every
    /// list of sub types offers too, take the ids after them (4 and 5).
    /// </summary>
    public enum PackageSubType
    {
        [EnumValueData(KeyValue = "4")]
        Log,
        [EnumValueData(KeyValue = "2")]
        FileOut,
        [EnumValueData(KeyValue = "5")]
        Normal,
        [EnumValueData(KeyValue = "1")]
        PackageOut,
        [EnumValueData(KeyValue = "3")]
        Resend,
    }
}
