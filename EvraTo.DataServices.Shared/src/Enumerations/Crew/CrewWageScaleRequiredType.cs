/*
 * Wage scale requirement types 0 to 6. The first three carry keys equal to their value as a
 * string, and SpecificBerths shows as Specified Budgeted Berth. Values 3 to 6 carry no attribute.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewWageScaleRequiredType : int
    {
        [DataAttributes.EnumValueData(Name = "Not Required", KeyValue = "0")]
        NotRequired = 0,

        [DataAttributes.EnumValueData(Name = "All Berths", KeyValue = "1")]
        AllBerths = 1,

        [DataAttributes.EnumValueData(Name = "Specified Budgeted Berth", KeyValue = "2")]
        SpecificBerths = 2,
        G = 3,
        Mandatory = 4,
        Manual = 5,
        Optional = 6,
    }     
}
