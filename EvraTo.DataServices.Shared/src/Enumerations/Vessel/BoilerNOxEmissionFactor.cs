/*
 * Four fuel grades, each tied to its own KeyValue; the same member names and values 0 to 3 recur
 * in the other emission factor enums with different KeyValues.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum BoilerNOxEmissionFactor
    {
        [EnumValueData(Name = "HFO", KeyValue = "GLAS00000044")]
        HFO = 0,

        [EnumValueData(Name = "LFO", KeyValue = "GLAS00000045")]
        LFO = 1,

        [EnumValueData(Name = "MDO", KeyValue = "GLAS00000046")]
        MDO = 2,

        [EnumValueData(Name = "MGO", KeyValue = "GLAS00000047")]
        MGO = 3
    }
}
