/*
 * Training need filters whose keys are the value written as a string, "0" to "2".
 * AllPendingCrewTrainingNeed and AllTrainings carry no attribute and so no key.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewTrainingNeedsFilter : int
    {
        [DataAttributes.EnumValueData(Name = "All", KeyValue = "0")]
        All = 0,

        [DataAttributes.EnumValueData(Name = "Active", KeyValue = "1")]
        Active = 1,

        [DataAttributes.EnumValueData(Name = "ForDebriefing", KeyValue = "2")]
        ForDebriefing = 2,
        AllPendingCrewTrainingNeed = 3,
        AllTrainings = 4,
    }
}
