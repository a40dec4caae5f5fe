/*
 * Budget percentage setting keys, each tied by EnumValueData to a short code Name and a KeyValue.
 * The key order differs from the declaration order: BudgetProjectionYearPercentageKey is value 2
 * but has key GLAS00000001.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum OverlapPercentage
    {
        
        [EnumValueData(Name = "OVROFF", KeyValue = "GLAS00000002")]
        BudgetOverlapOfficersPercentageKey,
        [EnumValueData(Name = "OVRRAT", KeyValue = "GLAS00000003")]
        BudgetOverlapRatingsPercentageKey,
        [EnumValueData(Name = "PYP", KeyValue = "GLAS00000001")]
        BudgetProjectionYearPercentageKey,
        [EnumValueData(Name = "OVRVIC", KeyValue = "GLAS00000004")]
        BudgetVictuallingPercentageKey
    }
}
