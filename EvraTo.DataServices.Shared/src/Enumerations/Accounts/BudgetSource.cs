/*
 * Lists where a budget's figures come from. KeyValue equals the member name, and Name is the same
 * text with spaces added for display.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

    public enum BudgetSource
    {
        [EnumValueData(Name = "Bidding", KeyValue = "Bidding")]
        Bidding = 0,
        [EnumValueData(Name = "Posted Budget", KeyValue = "PostedBudget")]
        PostedBudget = 1,
        /// <summary>
        /// Budget8 is used as it stands in the member name, the key and the display text.
        /// </summary>
        [EnumValueData(Name = "Budget 8", KeyValue = "Budget8")]
        Budget8 = 2,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
