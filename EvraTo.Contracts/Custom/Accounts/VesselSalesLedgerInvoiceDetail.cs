/*
 * Describes one sales ledger invoice row. It holds currency, customer type, destination company,
 * due, invoice, paid and post dates, invoice and functional amounts, and status text and code. It
 * also holds voucher numbers for both sides, document ids, a details count, header id, office,
 * owner, pay run, order number, the accounting companies and journal type. Every member is a
 * serialized auto-property with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class VesselSalesLedgerInvoiceDetail
    {
        [DataMember]
        public string CurrencyID { get; set; }
        [DataMember]
        public string CustomerType { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DestinationCompanyId { get; set; }
        [DataMember]
        public string DestinationCompanyName { get; set; }
        /// <summary>
        /// Every date member is nullable, so an invoice that is not yet due, paid or posted can
        /// carry null for that date.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// FunctionalAmount and InvoiceAmount are nullable decimals, so a missing amount is null
        /// and not 0.
        /// </summary>
        [DataMember]
        public decimal? FunctionalAmount { get; set; }
        [DataMember]
        public decimal? InvoiceAmount { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// Status is text while StatusCode is an int?; the class keeps the two separate, so nothing
        /// ties one to the other.
        /// </summary>
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public int? StatusCode { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        /// <summary>
        /// DestinationCompanyStatusCode and DestinationCompanyVoucherNumber describe the
        /// destination side apart from StatusCode and VoucherNumber, and each may be null.
        /// </summary>
        [DataMember]
        public int? DestinationCompanyStatusCode { get; set; }
        [DataMember]
        public string DestinationCompanyVoucherNumber { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string MaxAccountNumber { get; set; }
        /// <summary>
        /// DetailsCount is a plain int, so a missing count reads as 0.
        /// </summary>
        [DataMember]
        public int DetailsCount { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string ManagementOffice { get; set; }
        [DataMember]
        public string Owner { get; set; }
        [DataMember]
        public DateTime? PaidDate { get; set; }
        [DataMember]
        public string PayRunNo { get; set; }
        [DataMember]
        public DateTime? PostDate { get; set; }
        [DataMember]
        public string InvoiceOrderNumber { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public string CustomerAccountingCompanyId { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
    }
}
