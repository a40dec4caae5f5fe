/*
 * Lists types of chart account. Only the first four members carry a display name and key through
 * EnumValueData; the rest have a numeric value only.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    /// <summary>
    /// Numbering starts at one, not zero, so a default value of zero matches no member.
    /// </summary>
    public enum ChartDetailAccountType
    {
        [EnumValueData(Name = "Asset", KeyValue = "1")]
        Asset = 1,
        [EnumValueData(Name = "Liability", KeyValue = "2")]
        Liability = 2,
        [EnumValueData(Name = "Income", KeyValue = "3")]
        Income = 3,
        [EnumValueData(Name = "Expense", KeyValue = "4")]
        Expense = 4,
        /// <summary>
        /// From Assets on, members have no EnumValueData and so no key. Assets is a separate value
        /// from Asset, and Expenses is separate from Expense.
        /// </summary>
        Assets = 5,
        Balance = 6,
        Credit = 7,
        Debit = 8,
        Expenses = 9,
        Group = 10,
        MemberOfGroup = 11,
        PositionAccount = 12,
        Profit = 13,
        TradeDebtor = 14,
        Revenue = 15,

    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
