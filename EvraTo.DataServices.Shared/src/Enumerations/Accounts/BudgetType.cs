/*
 * Lists the three budget types. Each has a display Name and a KeyValue whose suffix is the ordinal
 * plus one, so Lumpsum is 2 with suffix 3.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum BudgetType
    {
        [EnumValueData(Name = "Cost Plus", KeyValue = "GLAS00000001")]
        CostPlus = 0,
        [EnumValueData(Name = "Cost + Fixed", KeyValue = "GLAS00000002")]
        CostPlusFixed = 1,
        [EnumValueData(Name = "Lumpsum", KeyValue = "GLAS00000003")]
        Lumpsum = 2,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
