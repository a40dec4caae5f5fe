/*
 * Describes one invoice as seen in an invoice comparator: supplier and order, amounts split into
 * materials, freight, packaging, VAT and three taxes, separate USD figures, dates, workflow status
 * and warning type, authorisation limits and level, dispute details and OCR metadata. Most amounts
 * and dates are nullable, so a missing value stays distinct from zero or a default date. The
 * enum-typed members come from the shared Accounts and Common enumeration namespaces.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class ComparatorInvoiceDetail
    {
        [DataMember]
        public string AllocatedUser { get; set; }
        /// <summary>
        /// FreightLimit is a public field, not a property. DataMember still serializes it, but
        /// unlike the nullable limits further down it cannot be null and defaults to zero.
        /// </summary>
        [DataMember]
        public decimal FreightLimit;
        [DataMember]
        public string FleetManagerName { get; set; }
        [DataMember]
        public string SuperintendentName { get; set; }
        [DataMember]
        public string BuyerName { get; set; }
        [DataMember]
        public string InvoiceStatus { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// These amounts belong to Currency. The InUSD members further down are separate values
        /// that this class does not compute.
        /// </summary>
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public decimal? MaterialsServicesAmount { get; set; }
        [DataMember]
        public decimal? FreightAmount { get; set; }
        [DataMember]
        public decimal? VAT { get; set; }
        [DataMember]
        public decimal? Tax1 { get; set; }
        [DataMember]
        public decimal? Tax2 { get; set; }
        [DataMember]
        public decimal? Tax3 { get; set; }
        [DataMember]
        public string Source { get; set; }
        /// <summary>
        /// InvoiceDate is non-nullable, so an unset value reads as DateTime.MinValue. DueDate,
        /// DisputedDate, OcrCreatedOn and CreateDate are nullable.
        /// </summary>
        [DataMember]
        public DateTime InvoiceDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public WarningPriority ComparatorWarningType { get; set; }
        [DataMember]
        public string DocumentIdentifier { get; set; }
        [DataMember]
        public decimal? TotalAmountInUSD { get; set; }
        [DataMember]
        public decimal? FreightInUSD { get; set; }
        [DataMember]
        public InvoiceComparatorStatus StatusInComparator { get; set; }
        [DataMember]
        public int? PaymentTerms { get; set; }
        /// <summary>
        /// VesselLimit, OfficeLimit and Level1Limit are nullable, unlike FreightLimit.
        /// </summary>
        [DataMember]
        public decimal? VesselLimit { get; set; }
        [DataMember]
        public decimal? OfficeLimit { get; set; }
        [DataMember]
        public bool IsAuthorised { get; set; }
        [DataMember]
        public bool IsPartInvoice { get; set; }
        /// <summary>
        /// AuthorisationLevel is a plain int, so it is zero when nothing is sent.
        /// </summary>
        [DataMember]
        public int AuthorisationLevel { get; set; }
        [DataMember]
        public UserSecurityRole AllocatedUserRole { get; set; }
        [DataMember]
        public string DisputeReason { get; set; }
        [DataMember]
        public string DisputeComment { get; set; }
        [DataMember]
        public string DisputedBy { get; set; }
        [DataMember]
        public DateTime? DisputedDate { get; set; }
        /// <summary>
        /// Nullable, so an invoice can carry no journal type at all.
        /// </summary>
        [DataMember]
        public JournalType? JournalType { get; set; }
        [DataMember]
        public bool IsFinalInvoice { get; set; }
        [DataMember]
        public string OcrId { get; set; }
        [DataMember]
        public string OcrDocumentId { get; set; }
        [DataMember]
        public DateTime? OcrCreatedOn { get; set; }
        /// <summary>
        /// OcrStatus is a raw nullable int, not an enum.
        /// </summary>
        [DataMember]
        public int? OcrStatus { get; set; }
        [DataMember]
        public decimal? PackagingAmount { get; set; }
        [DataMember]
        public decimal? PackagingInUSD { get; set; }
        [DataMember]
        public string VarianceApproverName { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
        [DataMember]
        public bool IsProformaInv { get; set; }
        [DataMember]
        public decimal? Level1Limit { get; set; }
        [DataMember]
        public DateTime? CreateDate { get; set; }
    }
}
