/*
 * Summarises one claim invoice. It holds a category, accounting company, voucher and reference
 * numbers, invoice date, journal type with its short code and description, and journal category.
 * It also carries the account codes, a USD total, and the invoice status with its description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ClaimInvoiceSummary
    {
        [DataMember]
        public int? Category { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
        [DataMember]
        public string InvoiceRefNo { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public string JournalTypeShortCode { get; set; }
        [DataMember]
        public string JournalTypeDescription { get; set; }
        [DataMember]
        public string JournalCategory { get; set; }
        /// <summary>
        /// A single string rather than a collection.
        /// </summary>
        [DataMember]
        public string AccountCodes { get; set; }
        [DataMember]
        public decimal? TotalAmountUSD { get; set; }
        [DataMember]
        public int? InvoiceStatus { get; set; }
        [DataMember]
        public string InvoiceStatusDescription { get; set; }
    }
}
