/*
 * Gives the active state used for chart headers, with KeyValue holding the ordinal as a string.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum ChartHeaderStatus
    {
        [EnumValueData(Name = "Active", KeyValue = "0")]
        Active = 0,
        [EnumValueData(Name = "Inactive", KeyValue = "1")]
        InActive = 1,
        /// <summary>
        /// Both and None sit beside Active and InActive at 2 and 3. They give values for covering
        /// both states or neither, which are not states of their own.
        /// </summary>
        [EnumValueData(Name = "Both", KeyValue = "2")]
        Both = 2,
        [EnumValueData(Name = "None", KeyValue = "3")]
        None = 3
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
