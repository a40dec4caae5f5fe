/*
 * Experience types 0 to 7, of which the first six carry keys identical to their member names.
 * Company (6) and Vessel (7) have no attribute and are distinct values from CompanyExperience (4)
 * and VesselType (5).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum ExperienceType : int
    {
        [DataAttributes.EnumValueData(Name = "Rank", KeyValue = "Rank")]
        Rank = 0,

        [DataAttributes.EnumValueData(Name = "VesselTypeGroup", KeyValue = "VesselTypeGroup")]
        VesselTypeGroup = 1,

        [DataAttributes.EnumValueData(Name = "Group", KeyValue = "Group")]
        Group = 2,

        [DataAttributes.EnumValueData(Name = "Owner", KeyValue = "Owner")]
        Owner = 3,

        [DataAttributes.EnumValueData(Name = "CompanyExperience", KeyValue = "CompanyExperience")]
        CompanyExperience = 4,

        [DataAttributes.EnumValueData(Name = "VesselType", KeyValue = "VesselType")]
        VesselType = 5,
        Company = 6,
        Vessel = 7,
    }
}
