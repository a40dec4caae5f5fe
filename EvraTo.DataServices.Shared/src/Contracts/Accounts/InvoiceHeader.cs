using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class InvoiceHeader
    {
        /// <summary>
        /// Gets and Sets AccountingCompanyID
        /// </summary>
        [DataMember] public string AccountingCompanyID { get; set; }
        /// <summary>
        /// Gets and Sets Inv No
        /// </summary>
        [DataMember] public string InvoiceNumber { get; set; }
        /// <summary>
        /// Gets and Sets Invoice Issue Date
        /// </summary>
        [DataMember] public Nullable<DateTime> DateInvoice { get; set; }
        /// <summary>
        /// Gets and Sets Amount value
        /// </summary>
        [DataMember] public Nullable<decimal> Amount { get; set; }
        /// <summary>
        /// Gets and Sets Functional Amount
        /// </summary>
        [DataMember] public Nullable<decimal> FunctionalAmount { get; set; }
        /// <summary>
        /// Gets and Sets Functional Amount USD
        /// </summary>
        [DataMember] public Nullable<decimal> FunctionalAmountUSD { get; set; }
        /// <summary>
        /// Gets and Sets Invoice Currency
        /// </summary>
        [DataMember] public string Currency { get; set; }
        /// <summary>
        /// Gets and Sets Functional Currency
        /// </summary>
        [DataMember] public string FunctionalCurrency { get; set; }
        /// <summary>
        /// Gets and Sets Voucher Number
        /// </summary>
        [DataMember] public string VoucherNumber { get; set; }
        /// <summary>
        /// Gets and Sets Purchase Order Number
        /// </summary>
        [DataMember] public string PurchaseOrderNumber { get; set; }
        /// <summary>
        /// Gets and Sets DateRecordedLedger
        /// </summary>
        [DataMember] public Nullable<DateTime> DateRecordedLedger { get; set; }
        /// <summary>
        /// Gets and Sets DateRecordedActual
        /// </summary>
        [DataMember] public Nullable<DateTime> DateRecordedActual { get; set; }
        /// <summary>
        /// Gets and Sets DatePostedLedger
        /// </summary>
        [DataMember] public Nullable<DateTime> DatePostedLedger { get; set; }
        /// <summary>
        /// Gets and Sets DatePostedActual
        /// </summary>
        [DataMember] public Nullable<DateTime> DatePostedActual { get; set; }
        /// <summary>
        /// Gets and Sets DatePaidLedger
        /// </summary>
        [DataMember] public Nullable<DateTime> DatePaidLedger { get; set; }
        /// <summary>
        /// Gets and Sets DatePaidActual
        /// </summary>
        [DataMember] public Nullable<DateTime> DatePaidActual { get; set; }
        /// <summary>
        /// Gets and Sets DateInvoiceDue
        /// </summary>
        [DataMember] public Nullable<DateTime> DateInvoiceDue { get; set; }
        /// <summary>
        /// Gets and Sets DateCreated
        /// </summary>
        [DataMember] public Nullable<DateTime> DateCreated { get; set; }
        /// <summary>
        /// Gets and Sets Voucher Type
        /// </summary>
        [DataMember] public string VoucherType { get; set; }
        /// <summary>
        /// Gets and Sets Voucher Origin
        /// </summary>
        [DataMember] public string VoucherOrigin { get; set; }
        /// <summary>
        /// Gets and Sets Accounting Company Name
        /// </summary>
        [DataMember] public string AccountingCompanyName { get; set; }
        /// <summary>
        /// Gets and Sets ChartHeaderId
        /// </summary>
        [DataMember] public string ChartHeaderId { get; set; }
        /// <summary>
        /// Gets and Sets Status
        /// </summary>
        [DataMember] public string Status { get; set; }
        /// <summary>
        /// Gets and Sets CreatedByUserName
        /// </summary>
        [DataMember] public string CreatedByUserName { get; set; }
        /// <summary>
        /// Gets and Sets ApprovedByUserName
        /// </summary>
        [DataMember] public string ApprovedByUserName { get; set; }
        /// <summary>
        /// Gets and Sets ApprovedOn
        /// </summary>
        [DataMember] public Nullable<DateTime> ApprovedOn { get; set; }
        /// <summary>
        /// Gets and Sets Supplier Id
        /// </summary>
        [DataMember] public string SupplierId { get; set; }
        /// <summary>
        /// Gets or Sets Supplier Name
        /// </summary>
        [DataMember] public string SupplierName { get; set; }
        /// <summary>
        /// Gets or Sets Supplier Address
        /// </summary>
        [DataMember] public string SupplierAddress { get; set; }
        /// <summary>
        /// Gets or Sets Supplier Town
        /// </summary>
        [DataMember] public string SupplierTown { get; set; }
        /// <summary>
        /// Gets or Sets Supplier State
        /// </summary>
        [DataMember] public string SupplierState { get; set; }
        /// <summary>
        /// Gets or Sets Supplier Country
        /// </summary>
        [DataMember] public string SupplierCountry { get; set; }
        /// <summary>
        /// Gets or Sets Supplier PostCode
        /// </summary>
        [DataMember] public string SupplierPostCode { get; set; }
        /// <summary>
        /// Gets or Sets Supplier Telephone 
        /// </summary>
        [DataMember] public string SupplierTelephone { get; set; }
        /// <summary>
        /// Gets or Sets Supplier Fax 
        /// </summary>
        [DataMember] public string SupplierFax { get; set; }
        /// <summary>
        /// Gets or Sets Supplier EMail 
        /// </summary>
        [DataMember] public string SupplierEMail { get; set; }
        /// <summary>
        /// Gets or Sets List of InvoiceHeader Details
        /// </summary>
        [DataMember] public List<InvDetail> Details { get; set; }
        /// <summary>
        /// Gets Or Set Invoice Header Id
        /// </summary>
        [DataMember] public string InvoiceHeaderId { get; set; }
        /// <summary>
        /// Gets or Set InvoiceDocumentId
        /// </summary>
        [DataMember] public string InvoiceDocumentId { get; set; }
        /// <summary>
        /// Gets or Sets Reference
        /// </summary>
        [DataMember] public string Reference { get; set; }
        /// <summary>
        /// Gets or Sets Journal Type Description
        /// </summary>
        [DataMember] public string JournalTypeDescription { get; set; }
        /// <summary>
        /// Gets or Sets Pay Run Number
        /// </summary>
        [DataMember] public string PayRunNumber { get; set; }
        /// <summary>
        /// Gets or Sets InvoiceStatusCode
        /// </summary>
        [DataMember] public InvoiceStatus StatusCode { get; set; }
        /// <summary>
        /// Gets or Sets Credit Days
        /// </summary>
        [DataMember] public Nullable<int> CreditDays { get; set; }
        /// <summary>
        /// Gets or Sets StatusNo
        /// </summary>
        [DataMember] public int StatusNo { get; set; }
        /// <summary>
        /// Gets Or Sets PortID
        /// </summary>
        [DataMember] public string PortId { get; set; }
        /// <summary>
        /// Gets Or Sets PortName
        /// </summary>
        [DataMember] public string PortName { get; set; }
        /// <summary>
        /// Gets Or Sets VoyageNumber
        /// </summary>
        [DataMember] public string VoyageNumber { get; set; }
        /// <summary>
        /// Gets or Sets Discount Amount
        /// </summary>
        [DataMember] public Nullable<decimal> DiscountAmount { get; set; }
        /// <summary>
        /// Gets or Sets Remittance Advice DocumentID
        /// </summary>
        [DataMember] public string RemittanceAdviceDocumentId { get; set; }
        /// <summary>
        /// Gets or Sets DLoyVoucher
        /// </summary>
        [DataMember] public string DLoyVoucher { get; set; }
        /// <summary>
        /// Gets or Sets VesselId
        /// </summary>
        [DataMember] public string VesselId { get; set; }
        /// <summary>
        /// Gets or Sets Ast Id
        /// </summary>
        [DataMember] public string AstId { get; set; }
        /// <summary>
        /// Gets or Sets VesselName
        /// </summary>
        [DataMember] public string VesselName { get; set; }
        /// <summary>
        /// Gets or Sets Ett Code
        /// </summary>
        [DataMember] public string EttId { get; set; }
        /// <summary>
        /// Gets or Sets extra info list
        /// </summary>
        [DataMember] public List<InvHDRExtraInfo> ExtraInfoDetails { get; set; }
        /// <summary>
        /// Gets or Sets IsProforma
        /// </summary>
        [DataMember] public Nullable<bool> IsProforma { get; set; }
        /// <summary>
        /// Gets or Sets DebtorCode
        /// </summary>
        [DataMember] public string DebtorCode { get; set; }
        /// <summary>
        /// Gets or Sets Inv Id
        /// </summary>
        [DataMember] public string InvId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public InvoiceDirection InvoiceDirection { get; set; }
        [DataMember]
        public string SourceShipId { get; set; }
    }
}
