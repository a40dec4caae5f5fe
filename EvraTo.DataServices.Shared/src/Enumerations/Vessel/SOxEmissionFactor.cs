using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// These keys run 36 to 39 in the order HFO, LFO, MDO, MGO, the same order as the other
    /// emission tables.
    /// </summary>
    public enum SOxEmissionFactor
    {
        [EnumValueData(Name = "HFO", KeyValue = "GLAS00000036")]
        HFO = 0,
        [EnumValueData(Name = "LFO", KeyValue = "GLAS00000037")]
        LFO = 1,
        [EnumValueData(Name = "MDO", KeyValue = "GLAS00000038")]
        MDO = 2,
        [EnumValueData(Name = "MGO", KeyValue = "GLAS00000039")]
        MGO = 3
    }
}
