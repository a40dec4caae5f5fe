/*
 * Lists the sources a comparator entry can come from. Only Purchasing and InvoiceApproval carry
 * EnumValueData, and their keys are short texts rather than numbered codes.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum ComparatorSource
    {
        [EnumValueData(Name = "PURCHASING", KeyValue = "PURCHASING")]
        Purchasing = 0,
        [EnumValueData(Name = "Invoice Approval", KeyValue = "InvAppr")]
        InvoiceApproval = 1,
        /// <summary>
        /// Members from DirectUnmatched onward have no Name or KeyValue attached. Their ordinals
        /// continue from 2 through 6.
        /// </summary>
        DirectUnmatched = 2,
        Ship = 3,
        Shipsure = 4,
        Web = 5,
        OnSiteManualEntry = 6,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
