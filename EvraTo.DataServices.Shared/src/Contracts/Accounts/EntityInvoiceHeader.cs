/*
 * Holds one entity invoice header. It covers the company, supplier contact data, amounts in
 * invoice, functional and USD terms, ledger and actual dates for recording, posting and payment,
 * status in three forms, service period and sales-order details, and its lines in Details. It is a
 * data container only: nothing here computes one value from another or checks that related values
 * agree. Whoever fills it must keep totals, currencies and dates consistent.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
#endregion

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class EntityInvoiceHeader
    {
        #region Properties
        [DataMember]
        public string AccountingCompanyID { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// Every date on the header is DateTime?, so null can mark a missing date instead of
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DateInvoice { get; set; }
        /// <summary>
        /// Amount, FunctionalAmount and FunctionalAmountUSD are all decimal?, and each may be null
        /// independently of the others.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? FunctionalAmount { get; set; }
        [DataMember]
        public decimal? FunctionalAmountUSD { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string FunctionalCurrency { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string PurchaseOrderNumber { get; set; }
        /// <summary>
        /// Recorded, posted and paid events each have a Ledger date and an Actual date. The class
        /// keeps the two apart and does not require either to be set.
        /// </summary>
        [DataMember]
        public DateTime? DateRecordedLedger { get; set; }
        [DataMember]
        public DateTime? DateRecordedActual { get; set; }
        [DataMember]
        public DateTime? DatePostedLedger { get; set; }
        [DataMember]
        public DateTime? DatePostedActual { get; set; }
        [DataMember]
        public DateTime? DatePaidLedger { get; set; }
        [DataMember]
        public DateTime? DatePaidActual { get; set; }
        [DataMember]
        public DateTime? DateInvoiceDue { get; set; }
        [DataMember]
        public DateTime? DateCreated { get; set; }
        [DataMember]
        public string VoucherType { get; set; }
        [DataMember]
        public string VoucherOrigin { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string CreatedByUserName { get; set; }
        [DataMember]
        public string ApprovedByUserName { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierAddress { get; set; }
        [DataMember]
        public string SupplierTown { get; set; }
        [DataMember]
        public string SupplierState { get; set; }
        [DataMember]
        public string SupplierCountry { get; set; }
        [DataMember]
        public string SupplierPostCode { get; set; }
        [DataMember]
        public string SupplierTelephone { get; set; }
        [DataMember]
        public string SupplierFax { get; set; }
        [DataMember]
        public string SupplierEMail { get; set; }
        /// <summary>
        /// Null unless set, since there is no initializer. Each element is one EntityInvoiceDetails
        /// line.
        /// </summary>
        [DataMember]
        public List<EntityInvoiceDetails> Details { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string JournalTypeDescription { get; set; }
        /// <summary>
        /// JournalType is a string here, alongside its description, unlike the enum in the
        /// comparator contracts.
        /// </summary>
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
        /// <summary>
        /// StatusCode, StatusNo and StatusAttribute are independent members. StatusCode is a
        /// non-nullable enum that reads its 0 value when unset, the two ints read 0, and nothing
        /// keeps the three in step.
        /// </summary>
        [DataMember]
        public InvoiceStatus StatusCode { get; set; }
        /// <summary>
        /// CreditDays is Int32? here, so null differs from 0 days.
        /// </summary>
        [DataMember]
        public Int32? CreditDays { get; set; }
        [DataMember]
        public int StatusNo { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string VoyageNumber { get; set; }
        [DataMember]
        public decimal? DiscountAmount { get; set; }
        [DataMember]
        public string RemittanceAdviceDocumentId { get; set; }
        [DataMember]
        public string IssuedByUserName { get; set; }
        [DataMember]
        public DateTime? IssuedOn { get; set; }
        [DataMember]
        public string InvoiceOrigin { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public string OrderTypeId { get; set; }
        [DataMember]
        public int StatusAttribute { get; set; }
        [DataMember]
        public string EttId { get; set; }
        /// <summary>
        /// Start and end are each nullable, and IsServicePeriodEnabled is a three-state bool?.
        /// Nothing here checks that start precedes end or that the dates are set when the flag is
        /// true.
        /// </summary>
        [DataMember]
        public DateTime? ServicePeriodStartDate { get; set; }
        [DataMember]
        public DateTime? ServicePeriodEndDate { get; set; }
        [DataMember]
        public bool? IsServicePeriodEnabled { get; set; }
        [DataMember]
        public string SupplierCoyId { get; set; }
        [DataMember]
        public string ATCCode { get; set; }
        [DataMember]
        public decimal? NetValue { get; set; }
        [DataMember]
        public string InhKIDNo { get; set; }
        [DataMember]
        public string SalesOrderNumber { get; set; }
        [DataMember]
        public string SOProjectDesc { get; set; }
        [DataMember]
        public string SOProjectId { get; set; }
        #endregion
    }
}
