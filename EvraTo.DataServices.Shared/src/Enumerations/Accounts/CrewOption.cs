/*
 * Names three crew options, each keyed by a single letter.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum CrewOption
    {
        /// <summary>
        /// The letter follows the ordinal: A for 0, B for 1 and C for 2.
        /// </summary>
        [EnumValueData(Name = "Option A", KeyValue = "A")]
        OptionA = 0,
        [EnumValueData(Name = "Option B", KeyValue = "B")]
        OptionB = 1,
        [EnumValueData(Name = "Option C", KeyValue = "C")]
        OptionC = 2,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
