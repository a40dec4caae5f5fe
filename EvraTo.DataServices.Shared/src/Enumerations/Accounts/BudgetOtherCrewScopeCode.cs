/*
 * Gives the scopes over which an other-crew budget cost is expressed, such as per vessel per annum
 * or per contract.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum BudgetOtherCrewScopeCode
    {
        [EnumValueData(Name = "Per vessel per annum", KeyValue = "GLAS00000001")]
        PER_VESSEL_PER_ANNUM = 0,
        [EnumValueData(Name = "Per man per month", KeyValue = "GLAS00000002")]
        PER_MAN_PER_MONTH = 1,
        [EnumValueData(Name = "Per man per annum", KeyValue = "GLAS00000003")]
        PER_MAN_PER_ANNUM = 2,
        [EnumValueData(Name = "Per contract", KeyValue = "GLAS00000004")]
        PER_CONTRACT = 3,
        /// <summary>
        /// Members from Monthly onward carry no EnumValueData, so unlike the first four they have
        /// no display Name or KeyValue. Their ordinals simply continue from 4 through 8.
        /// </summary>
        Monthly = 4,
        NA = 5,
        OnceYear = 6,
        Quarterly = 7,
        Semiannually = 8,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
