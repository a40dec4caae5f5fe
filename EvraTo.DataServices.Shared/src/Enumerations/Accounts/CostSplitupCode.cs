/*
 * Names the parts a crew cost can be split into. Values follow declaration order from 0, and each
 * of the first six members has a display name and key through EnumValueData.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    /// <summary>
    /// Each key is the member name as written, so renaming a member means changing its key too.
    /// </summary>
    public enum CostSplitupCode
    {
        [EnumValueData(Name = "Overtime Rate", KeyValue = "OVERTIME_RATE")]
        OVERTIME_RATE = 0,
        [EnumValueData(Name = "Overtime Hours", KeyValue = "OVERTIME_HOURS")]
        OVERTIME_HOURS = 1,
        [EnumValueData(Name = "Overlap Percentage", KeyValue = "OVERLAP_PERCENTAGE")]
        OVERLAP_PERCENTAGE = 2,
        [EnumValueData(Name = "Additional Bonus", KeyValue = "ADDITIONAL_BONUS")]
        ADDITIONAL_BONUS = 3,
        [EnumValueData(Name = "Port Agency Costs", KeyValue = "PORT_AGENCY_COSTS")]
        PORT_AGENCY_COSTS = 4,
        [EnumValueData(Name = "Seniority Bonus", KeyValue = "SENIORITY_BONUS")]
        SENIORITY_BONUS = 5,
        /// <summary>
        /// None has no EnumValueData, so unlike the six members above it carries no display name
        /// and no key, only the value 6.
        /// </summary>
        None = 6,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
