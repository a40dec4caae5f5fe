/*
 * Represents one crew accounts-payable invoice: its supplier, due, recorded, posted and invoice
 * dates, beneficiary, currency and amounts, account, voucher and journal details, payment method
 * and type, and crew name. It also carries any deferral reason or posting validation errors. Dates
 * and the rollback flag are nullable, while Amount, FunctionalAmount and AccountNumberCount are
 * plain value types that default to 0. Each [DataMember] is serialized under its property name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewAccountsPayableInvoice
    {
        [DataMember]
        public DateTime? SupplierDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? RecordedDate { get; set; }
        [DataMember]
        public DateTime? PostedDate { get; set; }
        [DataMember]
        public bool? IsRollbackDisabled { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string BeneficiaryName { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        /// <summary>
        /// Amount and FunctionalAmount are decimal, so currency values keep exact base-10 digits.
        /// For example, 0.1 + 0.2 sums to exactly 0.3, which binary float or double would not.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public decimal FunctionalAmount { get; set; }
        /// <summary>
        /// A plain int next to the AccountNumber string; it reads 0 when not set.
        /// </summary>
        [DataMember]
        public int AccountNumberCount { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public string JournalShortDescription { get; set; }
        [DataMember]
        public string EnteredBy { get; set; }
        [DataMember]
        public string AccountingCompanyID { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public string Origin { get; set; }
        [DataMember]
        public string PtaId { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string InhOrder { get; set; }
        [DataMember]
        public string InvoicePaymentMethod { get; set; }
        [DataMember]
        public string InvoicePaymentType { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string DeferReason { get; set; }
        [DataMember]
        public string PostingValidationErrors { get; set; }
    }
}
