/*
 * Carries an invoice header: supplier, customer and client company keys, currency, department,
 * template and payment term, invoice and voucher numbers and dates, credit-note reason and
 * reversal links, and a TotalAmount. The dates and TotalAmount are nullable. The int and bool
 * members are not, so they default to 0 or false when absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InvoiceHeaderTemporaryMain
    {
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        /// <summary>
        /// PaymentTerm is a plain int and the class sets no unit or range, so 0 is both a legal
        /// value and what an omitted field yields.
        /// </summary>
        [DataMember]
        public int PaymentTerm { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string SupplierAccountingCompanyId { get; set; }
        [DataMember]
        public string SupplierBankId { get; set; }
        [DataMember]
        public string SupplierCompanyId { get; set; }
        /// <summary>
        /// TotalAmount is a stored value and is not summed from detail lines here, so nothing in
        /// this class keeps it consistent with the lines it heads.
        /// </summary>
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public string CustomerCompanyId { get; set; }
        [DataMember]
        public string DefaultTaxCode { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string InvoiceNoteNote { get; set; }
        [DataMember]
        public DateTime? TaxPointDate { get; set; }
        [DataMember]
        public string InvoiceAddressPreamblePreamble { get; set; }
        [DataMember]
        public string CustomerAccountingCompanyId { get; set; }
        [DataMember]
        public string CustomerCompanyName { get; set; }
        /// <summary>
        /// InhSrvPeriodFrom and InhSrvPeriodTo are independent, and nothing checks that From is not
        /// after To.
        /// </summary>
        [DataMember]
        public DateTime? InhSrvPeriodFrom { get; set; }
        [DataMember]
        public DateTime? InhSrvPeriodTo { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string SOProjectName { get; set; }
        [DataMember]
        public string ClientAccountingCompanyId { get; set; }
        [DataMember]
        public string ClientCompanyId { get; set; }
        [DataMember]
        public string InvoiceCreditNoteReason { get; set; }
        [DataMember]
        public string InvoiceCreditNoteReasonCategoryId { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        /// <summary>
        /// ReversedInvoiceAttribute is int, not int?, so when unset it is 0 while ReversedInvoiceId
        /// is null. Only the id has a null state.
        /// </summary>
        [DataMember]
        public int ReversedInvoiceAttribute { get; set; }
        [DataMember]
        public string ReversedInvoiceId { get; set; }
        [DataMember]
        public string SalesOrderNo { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string CustomerReferenceNumber { get; set; }
        [DataMember]
        public string PoNumber { get; set; }
        [DataMember]
        public bool IsCustomerAPEnabled { get; set; }
        [DataMember]
        public string DepartmentByOrigin { get; set; }
    }
}
