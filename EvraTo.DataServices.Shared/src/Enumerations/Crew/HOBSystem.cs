/*
 * HOBGroup is 0 with key 4, and CrewReport is 1 with key 1 and sets no display name.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum HOBSystem : int
    {
        [DataAttributes.EnumValueData(Name = "HOB Group", KeyValue = "4")]
        HOBGroup = 0,
        [DataAttributes.EnumValueData(KeyValue = "1")]
        CrewReport = 1,
    }
}
