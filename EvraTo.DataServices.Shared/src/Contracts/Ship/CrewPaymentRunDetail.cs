/*
 * Describes one payment entry in a crew pay run as a data contract: beneficiary, invoice, amounts,
 * paying account, accounting company and document references. All members are plain properties set
 * by whatever returns it, and the class checks or derives nothing.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Ship
{
    [DataContract]
    public class CrewPaymentRunDetail
    {
        [DataMember]
        public string PayRunNo { get; set; }
        [DataMember]
        public string BeneficiaryName { get; set; }
        [DataMember]
        public string BeneficiaryId { get; set; }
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
        /// <summary>
        /// InvoiceAmount with InvoiceCurrency and FunctionalAmount with FunctionalCurrency are
        /// separate pairs, and no conversion or check links them here.
        /// </summary>
        [DataMember]
        public decimal? InvoiceAmount { get; set; }
        /// <summary>
        /// Status text and the nullable StatusCode travel side by side, with nothing keeping them
        /// in step.
        /// </summary>
        [DataMember]
        public string Status { get; set; }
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
        public string JournalType { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        /// <summary>
        /// Unlike most numbers here, this count is non-nullable, so an omitted count reads as 0.
        /// </summary>
        [DataMember]
        public int AccountNumberCount { get; set; }
        [DataMember]
        public string EnteredBy { get; set; }
        [DataMember]
        public DateTime? DatePosted { get; set; }
        [DataMember]
        public string AstId { get; set; }
        /// <summary>
        /// Document references are plain strings, and null means none was sent.
        /// </summary>
        [DataMember]
        public string RemittanceAdviceDocumentId { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
    }
}
