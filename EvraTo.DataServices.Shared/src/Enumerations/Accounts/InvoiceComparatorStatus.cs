/*
 * Invoice comparator statuses, each with a display Name equal to its member name and a KeyValue
 * holding its explicit number as decimal text, so the string key and the integer always agree.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Stored as a number: the key of each member is its numeric value (see BaseTypeConverterInt).
    /// </summary>
    public enum InvoiceComparatorStatus
    {
        /// <summary>
        /// Values run 0 to 17 without gaps, in alphabetical order of the names; because each number
        /// is written out, inserting a member between two others does not shift them.
        /// </summary>
        [EnumValueData(Name = "Approved", KeyValue = "0")]
        Approved = 0,
        [EnumValueData(Name = "Authorized", KeyValue = "1")]
        Authorized = 1,
        [EnumValueData(Name = "AwaitingInvoiceAuthorisation", KeyValue = "2")]
        AwaitingInvoiceAuthorisation = 2,
        [EnumValueData(Name = "BeingComparated", KeyValue = "3")]
        BeingComparated = 3,
        [EnumValueData(Name = "CreditChargeAssigned", KeyValue = "4")]
        CreditChargeAssigned = 4,
        [EnumValueData(Name = "Disputed", KeyValue = "5")]
        Disputed = 5,
        /// <summary>
        /// DisputedInvoice is a separate status from Disputed, with its own key 6.
        /// </summary>
        [EnumValueData(Name = "DisputedInvoice", KeyValue = "6")]
        DisputedInvoice = 6,
        [EnumValueData(Name = "Exported", KeyValue = "7")]
        Exported = 7,
        [EnumValueData(Name = "Final", KeyValue = "8")]
        Final = 8,
        [EnumValueData(Name = "FinalInvoiceReceived", KeyValue = "9")]
        FinalInvoiceReceived = 9,
        [EnumValueData(Name = "Initiated", KeyValue = "10")]
        Initiated = 10,
        [EnumValueData(Name = "Pending", KeyValue = "11")]
        Pending = 11,
        [EnumValueData(Name = "ReadyForProcessing", KeyValue = "12")]
        ReadyForProcessing = 12,
        [EnumValueData(Name = "Review", KeyValue = "13")]
        Review = 13,
        [EnumValueData(Name = "Submitted", KeyValue = "14")]
        Submitted = 14,
        [EnumValueData(Name = "ToBeCorrected", KeyValue = "15")]
        ToBeCorrected = 15,
        [EnumValueData(Name = "VoucherExported", KeyValue = "16")]
        VoucherExported = 16,
        /// <summary>
        /// A member appended after Warning keeps the pattern with number 18 and KeyValue "18".
        /// </summary>
        [EnumValueData(Name = "Warning", KeyValue = "17")]
        Warning = 17
    }
}
