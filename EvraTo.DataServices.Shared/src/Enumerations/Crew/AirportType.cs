/*
 * Airport types: International is 0 with KeyValue "1" and Domestic is 1 with "2", so each integer
 * and its KeyValue differ by one.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum AirportType
    {
        [EnumValueData(Name = "International", KeyValue = "1")] International,
        [EnumValueData(Name = "Domestic", KeyValue = "2")] Domestic
    }
}
