/*
 * Lists the two wage bases a budget option can use, each tagged with a display Name and a
 * KeyValue.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    /// <summary>
    /// Both display names start with the same bracketed year. That year is part of the Name text
    /// only, not of the member names.
    /// </summary>
    public enum BudgetOptionWages
    {
        [EnumValueData(Name = "[2018] Published Wage Scale", KeyValue = "GLAS00000001")]
        PublishedWageScale = 0,
        [EnumValueData(Name = "[2018] Budget Assumption", KeyValue = "GLAS00000002")]
        BudgetAssumption = 1,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
