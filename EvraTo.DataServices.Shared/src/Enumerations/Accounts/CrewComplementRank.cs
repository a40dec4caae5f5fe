/*
 * Groups crew complement ranks into three bands, each keyed by a two-letter code.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum CrewComplementRank
    {
        [EnumValueData(Name = "Senior Officer", KeyValue = "SO")]
        SeniorOfficer = 0,

        [EnumValueData(Name = "Junior Officer", KeyValue = "JO")]
        JuniorOfficer = 1,

        /// <summary>
        /// The code for Rating is "RT", not its ordinal 2. Stored codes and ordinals are therefore
        /// not interchangeable.
        /// </summary>
        [EnumValueData(Name = "Rating", KeyValue = "RT")]
        Rating = 2,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
