/*
 * Gives three cost groupings, each with a short code in KeyValue.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum CtsGroupingShortCode
    {
        [EnumValueData(Name = "Recruitment Cost", KeyValue = "RC")]
        RecruitmentCost = 0,
        [EnumValueData(Name = "Operational Cost", KeyValue = "OC")]
        OperationalCost = 1,
        /// <summary>
        /// The short codes are the initials of each Name, except that "And" is left out, which
        /// gives SUC for SocialNUnionCost.
        /// </summary>
        [EnumValueData(Name = "Social And Union Cost", KeyValue = "SUC")]
        SocialNUnionCost = 2,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
