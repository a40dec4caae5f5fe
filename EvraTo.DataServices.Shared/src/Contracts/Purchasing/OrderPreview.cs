/*
 * Summarises a purchase order for preview as a serializable contract. It covers identity, status,
 * stage, type and priority, requisition and delivery dates, vessel, supplier and department names,
 * insurance-claim and project links, contract dates, and the authorisation limits and totals. Most
 * optional facts are nullable. OrderStatus, OrderType and OrderStage are non-nullable enums, and
 * several flags and counters are plain value types, so these always carry a value and default to
 * zero or false when omitted.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class OrderPreview
    {
        /// <summary>
        /// Non-nullable here, unlike the nullable OrderStatus in PurchaseOrderSearchResponse, so a
        /// status that is omitted deserializes as the enum's zero value.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public DateTime? RequisitionDate { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        /// <summary>
        /// Of the three order enums in this contract, only priority is nullable, so null means no
        /// priority was given.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType OrderType { get; set; }
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string ReceivedPort { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string CatalogueSource { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool? CertificateReceived { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// IsTracked and IsSmartSplitApplicable are plain bools that are false when absent. The
        /// other yes/no facts, such as CertificateReceived and CertificateRequired, are nullable
        /// and can be null.
        /// </summary>
        [DataMember]
        public bool IsTracked { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string WarehouseName { get; set; }
        [DataMember]
        public bool? IsRequestAdditionalInfo { get; set; }
        [DataMember]
        public bool? CertificateRequired { get; set; }
        [DataMember]
        public string UrgentOrderReason { get; set; }
        /// <summary>
        /// SortOrder and MappedDefectCount are plain ints that read as 0 when absent. The contract
        /// itself applies no ordering.
        /// </summary>
        [DataMember]
        public int SortOrder { get; set; }
        [DataMember]
        public int MappedDefectCount { get; set; }
        [DataMember]
        public string CatalogId { get; set; }
        [DataMember]
        public string InsuranceClaimsId { get; set; }
        [DataMember]
        public string InsuranceClaimsDescription { get; set; }
        [DataMember]
        public string InsuranceClaimsShortCode { get; set; }
        [DataMember]
        public DateTime? InsuranceClaimsDate { get; set; }
        [DataMember]
        public bool IsSmartSplitApplicable { get; set; }
        [DataMember]
        public string ReceivedPortId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public bool? RequiredForDryDock { get; set; }
        [DataMember]
        public DateTime? FinancialYearEnd { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectDescription { get; set; }
        [DataMember]
        public string CatalogueSourceId { get; set; }
        [DataMember]
        public string PatIdPriorityReason { get; set; }
        [DataMember]
        public string PriorityReason { get; set; }
        [DataMember]
        public string PriorityJustification { get; set; }
        [DataMember]
        public string ContractNo { get; set; }
        /// <summary>
        /// StartDate and EndDate are independent nullable dates, and the contract does not enforce
        /// any order between them.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string VcsId { get; set; }
        [DataMember]
        public DateTime? DateExpectDelivery { get; set; }
        [DataMember]
        public DateTime? DateConfirmed { get; set; }
        [DataMember]
        public int? AuthLevel { get; set; }
        /// <summary>
        /// The limit fields are independent nullable decimals. Nothing in the contract compares
        /// OrderTotalAmount or OrderTotalAmountBase against them or derives AuthLevel from them.
        /// </summary>
        [DataMember]
        public decimal? VesselLimit { get; set; }
        [DataMember]
        public decimal? OfficeLimit { get; set; }
        [DataMember]
        public decimal? AuthLevel1Limit { get; set; }
        [DataMember]
        public decimal? ClientLimit { get; set; }
        /// <summary>
        /// OwnerAuthorise is a byte, not a bool, so it can hold any value from 0 to 255; it
        /// defaults to 0 when omitted.
        /// </summary>
        [DataMember]
        public byte OwnerAuthorise { get; set; }
        [DataMember]
        public bool? ProformaAuthReqd { get; set; }
        /// <summary>
        /// OrderTotalAmount sits beside OrderCurId, while OrderTotalAmountBase has no currency
        /// field of its own in this contract.
        /// </summary>
        [DataMember]
        public decimal? OrderTotalAmount { get; set; }
        [DataMember]
        public string OrderCurId { get; set; }
        [DataMember]
        public decimal? AuthLevel2Limit { get; set; }
        [DataMember]
        public decimal? AuthLevel3Limit { get; set; }
        [DataMember]
        public decimal? OrderTotalAmountBase { get; set; }
    }
}
