/*
 * Serializable row for a consolidated purchase ledger invoice listing, carrying supplier, voucher
 * and document identifiers, amounts, dates and status fields. Status travels both as text and as a
 * nullable integer code, and supplier type as both an enum and a description string. Nothing in
 * the class keeps either pair in step, so whoever fills the row must set both halves.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class PurchaseLedgerInvConsResponse
    {
        /// <summary>
        /// Non-nullable enum, so if unset SupplierType serializes as the CompanyTypePriorityEnum
        /// value 0.
        /// </summary>
        [DataMember]
        public CompanyTypePriorityEnum SupplierType { get; set; }
        [DataMember]
        public string AccountingCompanyID { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierCode { get; set; }
        [DataMember]
        public string CurrencyID { get; set; }
        /// <summary>
        /// Amount and AmountBase are independent nullable decimals, and the class does no currency
        /// conversion between them.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? AmountBase { get; set; }
        /// <summary>
        /// All ledger and invoice dates here are nullable, so any of them can be absent rather than
        /// defaulting to DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DatePaidLedger { get; set; }
        [DataMember]
        public string PayRunNo { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public DateTime? DateInvoice { get; set; }
        [DataMember]
        public DateTime? DatePostedLedger { get; set; }
        [DataMember]
        public DateTime? DateInvoiceDue { get; set; }
        [DataMember]
        public DateTime? RecordedDate { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string VoucherType { get; set; }
        [DataMember]
        public string VoucherTypeDesc { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string RemittanceAdviceDocumentId { get; set; }
        [DataMember]
        public string InvoiceOrderNumber { get; set; }
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public string InhOrigin { get; set; }
        [DataMember]
        public string AstId { get; set; }
        /// <summary>
        /// Like IsProformaInv, this plain boolean reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsApplicableForDiscount { get; set; }
        [DataMember]
        public string SupplierTypeDescription { get; set; }
        [DataMember]
        public DateTime? PromiseDate { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
        /// <summary>
        /// Nullable int, distinct from the string Status above; null and 0 are different values.
        /// </summary>
        [DataMember]
        public int? StatusCode { get; set; }
        [DataMember]
        public int? SupplierCreditDays { get; set; }
        [DataMember]
        public decimal? VATAmount { get; set; }
        [DataMember]
        public bool IsProformaInv { get; set; }
        [DataMember]
        public int? DetailsCount { get; set; }
        [DataMember]
        public string MaxAccountNumber { get; set; }
        [DataMember]
        public string InvoiceText { get; set; }
    }
}
