/*
 * Critical planning types 0 to 6, each with a key equal to its value as a string. Names pair a
 * Critical or Rejected prefix with a subject, but values are not grouped by prefix: the Rejected
 * members sit at 3 and 4 between Critical ones, so a single threshold on the int value does not
 * separate the two groups.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CriticalPlanningType : int
    {
        [DataAttributes.EnumValueData(Name = "Critical Nan", KeyValue = "0")]
        CriticalNan = 0,

        [DataAttributes.EnumValueData(Name = "Critical Customer Approval", KeyValue = "1")]
        CriticalCustomerApproval = 1,

        [DataAttributes.EnumValueData(Name = "Critical Unplanned", KeyValue = "2")]
        CriticalUnplanned = 2,

        [DataAttributes.EnumValueData(Name = "Rejected Nan", KeyValue = "3")]
        RejectedNan = 3,

        [DataAttributes.EnumValueData(Name = "Rejected Customer Approval", KeyValue = "4")]
        RejectedCustomerApproval = 4,

        [DataAttributes.EnumValueData(Name = "Critical Requirement", KeyValue = "5")]
        CriticalRequirement = 5,

        [DataAttributes.EnumValueData(Name = "Critical Escalated", KeyValue = "6")]
        CriticalEscalated = 6,
    }
}
