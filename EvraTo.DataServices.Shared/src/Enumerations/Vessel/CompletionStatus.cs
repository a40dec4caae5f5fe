/*
 * Completion states; the first three use their display text as KeyValue and the rest carry no
 * attribute data, and Complete (1) and Completed (3) are distinct values.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum CompletionStatus
    {
        [EnumValueData(Name = "Not Started", KeyValue = "Not Started")]
        NotStarted = 0,

        [EnumValueData(Name = "Complete", KeyValue = "Complete")]
        Complete = 1,

        [EnumValueData(Name = "Incomplete", KeyValue = "Incomplete")]
        Incomplete = 2,
        Completed = 3,
        Done = 4,
        InProgress = 5,
        IncompleteTabsWithData = 6,
        IncompleteTabsWithoutData = 7,
        NA = 8,
        NotDone = 9,
        Progress = 10,
    }
}
