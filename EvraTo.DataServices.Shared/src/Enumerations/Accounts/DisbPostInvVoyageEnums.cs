/*
 * Lists three outcomes: a disbursement change, an advance change, or valid data with no change.
 * For each, Name and KeyValue equal the member name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum DisbPostInvVoyageEnums
    {
        [EnumValueData(Name = "DisburmentChange", KeyValue = "DisburmentChange")]
        DisburmentChange = 0,
        [EnumValueData(Name = "AdvanceChange", KeyValue = "AdvanceChange")]
        AdvanceChange = 1,
        /// <summary>
        /// ValidDataNoChange is the no-change case at 2. The default value 0 is DisburmentChange,
        /// so an unset value reads as a change.
        /// </summary>
        [EnumValueData(Name = "ValidDataNoChange", KeyValue = "ValidDataNoChange")]
        ValidDataNoChange = 2
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
