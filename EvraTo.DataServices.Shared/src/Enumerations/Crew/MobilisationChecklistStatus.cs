/*
 * Checklist statuses 0 to 7. The four attributed members map to GLAS00000001 to GLAS00000004 in
 * value order, and SignOff displays as Sign-Off. Values 4 to 7 carry no attribute and no key.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum MobilisationChecklistStatus : int
    {
        [DataAttributes.EnumValueData(Name = "Active", KeyValue = "GLAS00000001")]
        Active = 0,

        [DataAttributes.EnumValueData(Name = "Sign-Off", KeyValue = "GLAS00000002")]
        SignOff = 1,

        [DataAttributes.EnumValueData(Name = "Completed", KeyValue = "GLAS00000003")]
        Completed = 2,

        [DataAttributes.EnumValueData(Name = "Rejected", KeyValue = "GLAS00000004")]
        Rejected = 3,
        InvalidEmployment = 4,
        MedicalCheckRequired = 5,
        RecertDue = 6,
        ScheduledButNotDone = 7,
    }
}
