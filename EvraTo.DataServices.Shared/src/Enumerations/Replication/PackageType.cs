using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    /// <summary>
    /// The direction of a replication package, kept as its package type id. The key is the member's
    /// number plus 1 (In is 1, Out is 2), and a package tracked with type 1 is a PIP, any other a PLP;
    /// so the other names of an incoming package (INCOMING, PIP) share In's key and those of an
    /// outgoing one (OUTGOING, PLP) share Out's.
    /// </summary>
    public enum PackageType
    {
        [EnumValueData(KeyValue = "1")]
        In,
        [EnumValueData(KeyValue = "2")]
        Out,
        [EnumValueData(KeyValue = "1")]
        INCOMING,
        [EnumValueData(KeyValue = "2")]
        PLP,
        [EnumValueData(KeyValue = "2")]
        OUTGOING,
        [EnumValueData(KeyValue = "1")]
        PIP,
        [EnumValueData(KeyValue = "7")]
        Service,
    }
}
