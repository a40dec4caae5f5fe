/*
 * Four coverage levels, Vessel, Department, Category and Rank, whose implicit integers 0 to 3
 * equal their keys; a default value is Vessel.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum VesselConfigurationRuleCoverageType
    {
        [EnumValueData(Name = "Vessel", KeyValue = "0")]
        Vessel,

        [EnumValueData(Name = "Department", KeyValue = "1")]
        Department,

        [EnumValueData(Name = "Category", KeyValue = "2")]
        Category,

        [EnumValueData(Name = "Rank", KeyValue = "3")]
        Rank

    }
}
