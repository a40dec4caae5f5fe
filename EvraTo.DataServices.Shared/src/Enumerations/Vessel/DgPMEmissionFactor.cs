/*
 * Same four fuel members and values as the other emission factor enums, each with a KeyValue
 * distinct from theirs, so only the enum type decides the key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DgPMEmissionFactor
    {
        [EnumValueData(Name = "HFO", KeyValue = "GLAS00000060")]
        HFO = 0,

        [EnumValueData(Name = "LFO", KeyValue = "GLAS00000061")]
        LFO = 1,

        [EnumValueData(Name = "MDO", KeyValue = "GLAS00000062")]
        MDO = 2,

        [EnumValueData(Name = "MGO", KeyValue = "GLAS00000063")]
        MGO = 3
    }
}
