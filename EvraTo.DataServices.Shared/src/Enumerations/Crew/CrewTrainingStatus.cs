/*
 * Training statuses 0 to 3 with keys in the GLAT series. The keys skip GLAT00000002, so Completed
 * (1) maps to GLAT00000003 and Assigned (3) maps to GLAT00000005.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewTrainingStatus : int
    {
        [DataAttributes.EnumValueData(Name = "Identified", KeyValue = "GLAT00000001")]
        Identified = 0,

        [DataAttributes.EnumValueData(Name = "Completed", KeyValue = "GLAT00000003")]
        Completed = 1,

        [DataAttributes.EnumValueData(Name = "Cancelled", KeyValue = "GLAT00000004")]
        Cancelled = 2,

        [DataAttributes.EnumValueData(Name = "Assigned", KeyValue = "GLAT00000005")]
        Assigned = 3,
    }
}
