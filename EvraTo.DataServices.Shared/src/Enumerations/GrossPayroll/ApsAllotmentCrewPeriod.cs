/*
 * Classifies a crew period as joiner, leaver or full month, each with a display name and key
 * value. CrewTypeJoiner is 0 and therefore the type's default.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum ApsAllotmentCrewPeriod
    {
        [EnumValueData(Name = "Joiner", KeyValue = "SYST00000142")]
        CrewTypeJoiner, 
        [EnumValueData(Name = "Leaver", KeyValue = "SYST00000153")]
        CrewTypeLeaver,
        [EnumValueData(Name = "Full Month", KeyValue = "SYST00000260")]
        CrewTypeFullMonth
    }
}
