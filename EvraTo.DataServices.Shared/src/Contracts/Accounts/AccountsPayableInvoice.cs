/*
 * Represents one accounts payable invoice as a data contract. It holds the accounting company and
 * journal, supplier and credit terms, invoice and posting dates, amounts in invoice, functional
 * and bank currencies with a rate, status and posting validation errors, and payment and discount
 * details. It also carries travel and voyage references and ledger, account and pay-run
 * identifiers. It is a plain property bag with no logic.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;
namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AccountsPayableInvoice
    {
        [DataMember]
        public string AccountingCompanyID { get; set; }
        [DataMember]
        public string AccountingCompanyTitle { get; set; }

        [DataMember]
        public string InvoiceHeaderId { get; set; }

        [DataMember]
        public string? VoucherNumber { get; set; }

        [DataMember]
        public string? DLoyVoucherNumber { get; set; }

        [DataMember]
        public string JournalType { get; set; }

        [DataMember]
        public string? JournalTypeShortDescription { get; set; }

        [DataMember]
        public string? Origin { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        /// <summary>
        /// SupplierType is typed as CompanyTypePriorityEnum, so it serializes as that enum rather
        /// than as a string.
        /// </summary>
        [DataMember]
        public CompanyTypePriorityEnum SupplierType { get; set; }
        [DataMember]
        public int? CreditDays { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public DateTime? RecordedDate { get; set; }
        [DataMember]
        public DateTime? PostedDate { get; set; }
        [DataMember]
        public string EnteredBy { get; set; }
        /// <summary>
        /// Amount is stated in CurrencyId, and FunctionalAmount is a separate value; the class does
        /// not compute one from the other. Both are non-nullable and read 0 when unset.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public decimal FunctionalAmount { get; set; }
        [DataMember]
        public string? DocumentId { get; set; }
        /// <summary>
        /// DisableInvoiceRollback is a nullable bool, so null is a third state beside true and
        /// false.
        /// </summary>
        [DataMember]
        public bool? DisableInvoiceRollback { get; set; }
        [DataMember]
        public string InvoiceStatusCodeId { get; set; }
        [DataMember]
        public string InvoiceStatusDescription { get; set; }
        /// <summary>
        /// There is no initializer, so this list is null unless the producer sets it. Callers must
        /// check it before enumerating.
        /// </summary>
        [DataMember]
        public List<string> PostingValidationErrors { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public string? DeferReason { get; set; }
        [DataMember]
        public string? MatchingInvoiceId { get; set; }
        [DataMember]
        public string InvoicePaymentMethod { get; set; }
        [DataMember]
        public string InvoicePaymentType { get; set; }
        [DataMember]
        public string Order { get; set; }
        /// <summary>
        /// AccountNumberCount and AccountNumber are independent members, and nothing here keeps
        /// them consistent.
        /// </summary>
        [DataMember]
        public int AccountNumberCount { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string InhOrigin { get; set; }
        [DataMember]
        public bool IsApplicableForDiscount { get; set; }
        [DataMember]
        public DateTime? SelectedForPaymentDate { get; set; }
        /// <summary>
        /// The discounted amounts are non-nullable and default to 0. BankAmount, by contrast, is
        /// nullable, so a missing bank amount reads null.
        /// </summary>
        [DataMember]
        public decimal DiscountedPaymentAmount { get; set; }
        [DataMember]
        public decimal DiscountedBankAmount { get; set; }
        [DataMember]
        public decimal? BankAmount { get; set; }
        [DataMember]
        public string BankCurrency { get; set; }
        [DataMember]
        public string AirCoy { get; set; }
        [DataMember]
        public DateTime? TravelDate { get; set; }
        /// <summary>
        /// BSPAmount is nullable, while BSPRef and the other string references carry no ?
        /// annotation.
        /// </summary>
        [DataMember]
        public decimal? BSPAmount { get; set; }
        [DataMember]
        public string BSPRef { get; set; }
        [DataMember]
        public string VoyageNumber { get; set; }

        [DataMember]
        public string ProtasInvNum { get; set; }

        [DataMember]
        public string FunctionalCurrency { get; set; }
		[DataMember]
		public string InvoiceText { get; set; }

		/// <summary>
		/// Rate is a non-nullable decimal, so it reads 0 when not supplied and should not be used
		/// as a divisor without a check.
		/// </summary>
		[DataMember]
		public decimal Rate { get; set; }

		[DataMember]
		public string GLT_ID { get; set; }

		[DataMember]
		public string ACC_ID { get; set; }

		[DataMember]
		public string CHD_Desc { get; set; }

		[DataMember]
		public string SubPayGroup { get; set; }

		/// <summary>
		/// ApPriority is a nullable decimal, so null is distinct from a priority of 0.
		/// </summary>
		[DataMember]
		public decimal? ApPriority { get; set; }

		[DataMember]
		public string EttId { get; set; }

		/// <summary>
		/// IsProformaInv is a nullable bool with three states, where null means not stated.
		/// </summary>
		[DataMember]
		public bool? IsProformaInv { get; set; }

		[DataMember]
		public string PayRunNo { get; set; }

		[DataMember]
		public DateTime? PaidDate { get; set; }
    }
}
