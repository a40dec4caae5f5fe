/*
 * Certificate impact choices; All uses the KeyValue All, NoImpact has a Name but no KeyValue, and
 * None, value 4, has no attribute data.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum CertificateImpact
    {
        [EnumValueData(Name = "All", KeyValue = "All")]
        All = 0,

        [EnumValueData(Name = "Stop Sailing", KeyValue = "GLAS00000001")]
        StopSailing = 1,

        [EnumValueData(Name = "Stop Trading", KeyValue = "GLAS00000002")]
        StopTrading = 2,

        [EnumValueData(Name = "No Impact")]
        NoImpact = 3,
        None = 4,
    }
}
