/*
 * Crew list filter values fixed at 1 to 3, each with a KeyValue equal to its Name, so the default
 * value 0 matches no member.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum BudgetedCrewListFilter
    {
        [EnumValueData(Name = "Active", KeyValue = "Active")] Active = 1,
        [EnumValueData(Name = "Expired", KeyValue = "Expired")] Expired = 2,
        [EnumValueData(Name = "Deleted", KeyValue = "Deleted")] Deleted = 3
    }
}
