/*
 * Carries one payment-run line as a WCF data contract: every public property is tagged DataMember,
 * so DataContractSerializer writes and reads each one under its property name, and the class holds
 * no logic of its own. Reference and nullable members arrive as null when the sender leaves them
 * out, while non-nullable members fall back to their type defaults.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class PaymentRunDetail
    {
        [DataMember]
        public string PayRunNo { get; set; }

        [DataMember]
        public string PayeeName { get; set; }

        [DataMember]
        public string PayeeId { get; set; }

        /// <summary>
        /// Typed with the shared CompanyTypePriorityEnum, which the serializer writes by member
        /// name, so sender and receiver need the same enum members.
        /// </summary>
        [DataMember]
        public CompanyTypePriorityEnum PayeeType { get; set; }

        [DataMember]
        public string PaymentType { get; set; }

        [DataMember]
        public string VoucherNumber { get; set; }

        [DataMember]
        public string InvoiceHeaderId { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public DateTime? InvoiceDate { get; set; }

        [DataMember]
        public DateTime? InvoicePaidDate { get; set; }

        [DataMember]
        public string InvoiceCurrency { get; set; }

        [DataMember]
        public decimal? InvoiceAmount { get; set; }

        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Nullable, so a line with no numeric code travels as null rather than 0.
        /// PurchaseLedgerInvoiceDetail keeps its StatusCode as a string, so copying between the two
        /// needs a conversion.
        /// </summary>
        [DataMember]
        public int? StatusCode { get; set; }

        [DataMember]
        public string PaidFromAccountDesc { get; set; }

        [DataMember]
        public string PaidFromAccountId { get; set; }

        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string AccountingCompanyName { get; set; }

        [DataMember]
        public string DocumentId { get; set; }

        [DataMember]
        public string PayNoteNum { get; set; }

        [DataMember]
        public decimal? FunctionalAmount { get; set; }

        [DataMember]
        public string FunctionalCurrency { get; set; }

        [DataMember]
        public string MatchingInvoiceId { get; set; }

        [DataMember]
        public string Order { get; set; }

        [DataMember]
        public string JournalType { get; set; }

        [DataMember]
        public string AccountNumber { get; set; }

        /// <summary>
        /// Plain int, so an omitted value reads as 0 and cannot be told apart from a real count of
        /// zero.
        /// </summary>
        [DataMember]
        public int AccountNumberCount { get; set; }

        [DataMember]
        public string EnteredBy { get; set; }

        [DataMember]
        public DateTime? DatePosted { get; set; }

        [DataMember]
        public string InhOrigin { get; set; }

        [DataMember]
        public string AstId { get; set; }

        [DataMember]
        public string RemittanceAdviceDocumentId { get; set; }

        /// <summary>
        /// Decimal? here is the same type as decimal? elsewhere in the class.
        /// </summary>
        [DataMember]
        public Decimal? DiscountAmount { get; set; }

        [DataMember]
        public string EleSubPymtType { get; set; }

        [DataMember]
        public string FinanceDocumentEttId { get; set; }

        [DataMember]
        public bool? IsProformaInv { get; set; }
    }
}
