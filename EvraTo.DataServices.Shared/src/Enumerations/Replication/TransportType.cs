using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Replication
{
    /// <summary>
    /// The transport of a site, kept as its TransportTypeId. The key is the member's number plus 1,
    /// as the site screens send 0 for no transport chosen.
    /// </summary>
    public enum TransportType
    {
        [EnumValueData(KeyValue = "1")]
        Satcom,
        [EnumValueData(KeyValue = "2")]
        ftp,
        [EnumValueData(KeyValue = "3")]
        vsat,
        [EnumValueData(KeyValue = "4")]
        AllTransport,
        [EnumValueData(KeyValue = "5")]
        ChangeReady,
    }
}
