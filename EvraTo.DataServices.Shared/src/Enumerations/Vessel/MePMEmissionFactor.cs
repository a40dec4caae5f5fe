/*
 * Lists the same four fuel grades, with the same numbers, for main-engine PM emission factors;
 * each grade carries a key value distinct from the NOx set.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum MePMEmissionFactor
    {
        [EnumValueData(Name = "HFO", KeyValue = "GLAS00000052")]
        HFO = 0,
        [EnumValueData(Name = "LFO", KeyValue = "GLAS00000053")]
        LFO = 1,
        [EnumValueData(Name = "MDO", KeyValue = "GLAS00000054")]
        MDO = 2,
        [EnumValueData(Name = "MGO", KeyValue = "GLAS00000055")]
        MGO = 3
    }
}
