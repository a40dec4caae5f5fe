/*
 * Defines crew task assignment filters. Members 1 to 9 carry EnumValueData whose KeyValue is the
 * member's own number as text, for example AssignedToMeDue is 6 with key "6". Members 10 to 18
 * have explicit numbers but no attribute, and no member is 0.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// The nine values form owner-scope groups of three, each ordered Active, Overdue, Due. Owned
    /// runs 1 to 3, assigned to me 4 to 6, and assigned to my crew pool 7 to 9.
    /// </summary>
    public enum CRWMOTaskAssignmentType
    {
        [EnumValueData(Name = "OwnedByMeActive", KeyValue = "1")] OwnedByMeActive = 1,
        [EnumValueData(Name = "OwnedByMeOverdue", KeyValue = "2")] OwnedByMeOverdue = 2,
        [EnumValueData(Name = "OwnedByMeDue", KeyValue = "3")] OwnedByMeDue = 3,
        [EnumValueData(Name = "AssignedToMeActive", KeyValue = "4")] AssignedToMeActive = 4,
        [EnumValueData(Name = "AssignedToMeOverdue", KeyValue = "5")] AssignedToMeOverdue = 5,
        [EnumValueData(Name = "AssignedToMeDue", KeyValue = "6")] AssignedToMeDue = 6,
        [EnumValueData(Name = "AssignedToMyCrewpoolActive", KeyValue = "7")] AssignedToMyCrewpoolActive = 7,
        [EnumValueData(Name = "AssignedToMyCrewpoolOverdue", KeyValue = "8")] AssignedToMyCrewpoolOverdue = 8,
        [EnumValueData(Name = "AssignedToMyCrewpoolDue", KeyValue = "9")] AssignedToMyCrewpoolDue = 9,
        /// <summary>
        /// From 10 on, members have no Name or KeyValue, and the groups of three above do not
        /// continue: AssignedToMe names sit at 10, 14 and 15, OwnedByMe names at 11 to 13, and
        /// CrewPool names at 16 to 18.
        /// </summary>
        TasksAssignedToMeLTE10 = 10,
        TasksOwnedByMeLTE10 = 11,
        TasksOwnedByMe = 12,
        TasksOwnedByMeDue = 13,
        TasksAssignedToMe = 14,
        TaskAssignedToMeDue = 15,
        TasksAssignedToCrewPoolLTE10 = 16,
        TasksAssignedToCrewPoolGTE10 = 17,
        TasksAssignedToCrewPoolDue = 18,
    }
}
