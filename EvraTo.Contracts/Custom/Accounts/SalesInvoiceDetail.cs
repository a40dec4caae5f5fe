/*
 * Describes one sales invoice. It holds ids and numbers, customer, client, vessel, owner and
 * department details, amounts, dates, status text, tax and payment data, and a set of flags.
 * Nullable members let amounts and dates stay unset, while non-nullable ints and bools default to
 * 0 and false when they are not sent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class SalesInvoiceDetail
    {
        [DataMember]
        public string InvoiceId { get; set; }
        /// <summary>
        /// Attribute and DocumentCount are plain ints that default to 0.
        /// </summary>
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        /// <summary>
        /// Amount and AmountUSD are stored as separate nullable values, and the contract converts
        /// nothing between them.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? AmountUSD { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// IsAccountingCompanyAPValid is nullable, so null, true and false are three distinct
        /// states; IsCreateAPInvoice, by contrast, defaults to false.
        /// </summary>
        [DataMember]
        public bool? IsAccountingCompanyAPValid { get; set; }
        [DataMember]
        public bool IsCreateAPInvoice { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string ResponsibleOffice { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string OwnerId { get; set; }
        [DataMember]
        public string OwnerName { get; set; }
        [DataMember]
        public string ManagementTypeId { get; set; }
        [DataMember]
        public string ManagementTypeDescription { get; set; }
        [DataMember]
        public bool IsMultiPartInvoice { get; set; }
        [DataMember]
        public string InvoiceNotes { get; set; }
        [DataMember]
        public string ReasonForRejection { get; set; }
        [DataMember]
        public string SupplierCompanyId { get; set; }
        [DataMember]
        public string BankId { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentDescription { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        /// <summary>
        /// StatusCodeInAR and StatusDescriptionInAR are independent strings, and nothing here keeps
        /// them in step.
        /// </summary>
        [DataMember]
        public string StatusCodeInAR { get; set; }
        [DataMember]
        public string StatusDescriptionInAR { get; set; }
        /// <summary>
        /// PaymentTerm is a nullable int, and DueDate is stored separately from it and from
        /// InvoiceDate, so no due date is computed here.
        /// </summary>
        [DataMember]
        public int? PaymentTerm { get; set; }
        [DataMember]
        public DateTime? TaxPoint { get; set; }
        [DataMember]
        public string TaxCode { get; set; }
        [DataMember]
        public bool IsCreditInvoice { get; set; }
        [DataMember]
        public string ARInvoiceHeaderId { get; set; }
        [DataMember]
        public string ClientCompanyName { get; set; }
        [DataMember]
        public string ClientCoyId { get; set; }
        [DataMember]
        public string CustomerEffectiveClient { get; set; }
        [DataMember]
        public string PONumber { get; set; }
        [DataMember]
        public bool MemoExists { get; set; }
        [DataMember]
        public string SupEMail { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public bool IsSupplierCustomerEgroup { get; set; }
        /// <summary>
        /// The service period start and end are independent nullable dates, with no check on their
        /// order.
        /// </summary>
        [DataMember]
        public DateTime? ServicePeriodStartDate { get; set; }
        [DataMember]
        public DateTime? ServicePeriodEndDate { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
        [DataMember]
        public bool IsHOBInv { get; set; }
        [DataMember]
        public string SalesOrderNumber { get; set; }
        [DataMember]
        public string SOProjectDesc { get; set; }
        [DataMember]
        public string SOProjectId { get; set; }
    }
}
