/*
 * Gives the commit state of a budget. Only DraftBudget and BudgetComitted carry EnumValueData.
 * Draft at 2 and Pending at 3 have no Name or KeyValue attached.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum BudgetStatus
    {
        [EnumValueData(Name = "Draft Budget", KeyValue = "GLAS00000072")]
        DraftBudget = 0,
        [EnumValueData(Name = "Budget Comitted", KeyValue = "GLAS00000073")]
        BudgetComitted = 1,
        Draft = 2,
        Pending = 3,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
