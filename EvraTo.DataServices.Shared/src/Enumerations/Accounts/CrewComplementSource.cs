/*
 * Lists where a budget's crew complement is taken from: a previous budget, a budgeted crew list or
 * an assumption.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum CrewComplementSource
    {
        /// <summary>
        /// PreviousBudget is displayed as "Copy as it is" while its key keeps the member name.
        /// Assumption is keyed by its member name but displayed as "Budget Assumption".
        /// </summary>
        [EnumValueData(Name = "Copy as it is", KeyValue = "PreviousBudget")]
        PreviousBudget = 0,
        [EnumValueData(Name = "Budgeted Crew List", KeyValue = "BudgetedCrewList")]
        BudgetedCrewList = 1,
        [EnumValueData(Name = "Budget Assumption", KeyValue = "Assumption")]
        Assumption = 2
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
