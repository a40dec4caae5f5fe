/*
 * Checklist summary kinds with explicit integers 1 to 5, each with a KeyValue that is the same
 * number as text, so RejectedChecklist is 5 with "5". No member has the value 0, so an unset field
 * of this type holds a value outside the list.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum ChecklistSummaryType
    {
        [EnumValueData(Name = "Missing Checklist Details", KeyValue = "1")] MissingChecklist = 1,
        [EnumValueData(Name = "Active Checklist Details", KeyValue = "2")] ActiveChecklist = 2,
        [EnumValueData(Name = "SignedOff Checklist Details", KeyValue = "3")] SignedOffChecklist = 3,
        [EnumValueData(Name = "Completed Checklist Details", KeyValue = "4")] CompletedChecklist = 4,
        [EnumValueData(Name = "Rejected Checklist Details", KeyValue = "5")] RejectedChecklist = 5
    }
}
