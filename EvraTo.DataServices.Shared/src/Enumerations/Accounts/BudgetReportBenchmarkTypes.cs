/*
 * Names the two benchmark types a budget report can use. For each of them, Name and KeyValue are
 * both equal to the member name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum BudgetReportBenchmarkTypes
    {

        [EnumValueData(Name = "BCG", KeyValue = "BCG")]
        BCG = 0,
        [EnumValueData(Name = "MS", KeyValue = "MS")]
        MS = 1,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
