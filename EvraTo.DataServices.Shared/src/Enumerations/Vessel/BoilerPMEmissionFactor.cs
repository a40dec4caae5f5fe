/*
 * Same four fuel members and values as the boiler NOx enum but with their own KeyValues, so the
 * enum type, not the member value alone, decides which key applies.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum BoilerPMEmissionFactor
    {
        [EnumValueData(Name = "HFO", KeyValue = "GLAS00000056")]
        HFO = 0,

        [EnumValueData(Name = "LFO", KeyValue = "GLAS00000057")]
        LFO = 1,

        [EnumValueData(Name = "MDO", KeyValue = "GLAS00000058")]
        MDO = 2,

        [EnumValueData(Name = "MGO", KeyValue = "GLAS00000059")]
        MGO = 3
    }
}
