/*
 * Names three office types with explicit integers 1 to 3 and fixed string keys; since no member is
 * 0, a default VESOFFICETYPE matches none of them.
 */
using EvraTo.DataServices.Shared.DataAttributes;


namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum VESOFFICETYPE
    {
        [EnumValueData(Name = "TechnicalOffice", KeyValue = "GLAS00000005")]
        TechnicalOffice = 1,
        [EnumValueData(Name = "CrewOffice", KeyValue = "GLAS00000006")]
        CrewOffice= 2,
        [EnumValueData(Name = "CrewSupplyOffice", KeyValue = "GLAS00000009")]
        CrewSupplyOffice= 3

    }
}
