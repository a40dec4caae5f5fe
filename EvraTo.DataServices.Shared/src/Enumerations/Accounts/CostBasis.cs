/*
 * Chooses whether a cost is based on an assumption or on a posted budget. KeyValue repeats the
 * member name in each case.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum CostBasis
    {
        [EnumValueData(Name = "Assumption", KeyValue = "Assumption")]
        Assumption = 0,
        /// <summary>
        /// Posted_Budget keeps its underscore in both the member name and the key, while the
        /// display Name uses a space.
        /// </summary>
        [EnumValueData(Name = "Posted budget", KeyValue = "Posted_Budget")]
        Posted_Budget = 1
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
