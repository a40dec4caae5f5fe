/*
 * Four fuel grades with the same names and values 0 to 3 as the boiler enums but with their own
 * KeyValues, so the key depends on the enum type.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DgNOxEmissionFactor
    {
        [EnumValueData(Name = "HFO", KeyValue = "GLAS00000048")]
        HFO = 0,

        [EnumValueData(Name = "LFO", KeyValue = "GLAS00000049")]
        LFO = 1,

        [EnumValueData(Name = "MDO", KeyValue = "GLAS00000050")]
        MDO = 2,

        [EnumValueData(Name = "MGO", KeyValue = "GLAS00000051")]
        MGO = 3
    }
}
