/*
 * Lists four fuel grades for main-engine NOx emission factors, each member tagged through
 * EnumValueData with a display name and its own key value.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum MeNOxEmissionFactor
    {
        [EnumValueData(Name = "HFO", KeyValue = "GLAS00000040")]
        HFO = 0,
        [EnumValueData(Name = "LFO", KeyValue = "GLAS00000041")]
        LFO = 1,
        [EnumValueData(Name = "MDO", KeyValue = "GLAS00000042")]
        MDO = 2,
        [EnumValueData(Name = "MGO", KeyValue = "GLAS00000043")]
        MGO = 3
    }
}
