/*
 * Flat data contract for one supplier order: status and stage, costs with their Base-prefixed
 * counterparts, supplier, port and spare part type identifiers, dates, and compliance and audit
 * flags. It holds no logic, so the code that fills it decides every value. The serializer matches
 * members by name, so a renamed property is silently dropped for older callers. Non-nullable
 * members such as the bool flags and DocumentCount read as false or 0 when a payload omits them,
 * and that can't be told apart from a real false or 0.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SupplierOrderDetail
    {
        /// <summary>
        /// Nullable twin of OrderStatus below, with the same enum type. Null here means no status
        /// was sent, while OrderStatus falls back to the enum's zero value. They are separate
        /// members, and nothing here keeps them equal.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? SupplierOrderStatus { get; set; }
        /// <summary>
        /// The Base-prefixed costs sit beside TotalCost, FreightCost and PackagingCost. The class
        /// does no conversion between a value and its Base counterpart, so whatever fills it must
        /// keep each pair consistent.
        /// </summary>
        [DataMember]
        public decimal? BaseTotalCost { get; set; }
        [DataMember]
        public string ExWorkCountry { get; set; }
        [DataMember]
        public int? ExWorkDays { get; set; }
        [DataMember]
        public bool? IsCompleteQuote { get; set; }
        [DataMember]
        public bool IsHazardous { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public DateTime? QuoteReceivedDate { get; set; }
        [DataMember]
        public DateTime? RFQIssueDate { get; set; }
        [DataMember]
        public string SparePartTypeCode { get; set; }
        [DataMember]
        public string SupplierCompanyName { get; set; }
        [DataMember]
        public string SupplierCountry { get; set; }
        [DataMember]
        public string SupplierNotes { get; set; }
        [DataMember]
        public string SupplierOrderCurrency { get; set; }
        [DataMember]
        public DateTime? SupplierOrderValidTillDate { get; set; }
        [DataMember]
        public int? SupplierRating { get; set; }
        [DataMember]
        public decimal? TotalCost { get; set; }
        [DataMember]
        public bool IsBelvito { get; set; }
        [DataMember]
        public bool IsPreferred { get; set; }
        [DataMember]
        public string DeclineSubReason { get; set; }
        [DataMember]
        public string DeclineReason { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string SupplierOrderId { get; set; }
        [DataMember]
        public string SupplierCompanyId { get; set; }
        [DataMember]
        public string SupplierReferenceNumber { get; set; }
        /// <summary>
        /// Nullable flags have three states: true, false and null for not known. Code reading them
        /// must handle null before using the value as a bool.
        /// </summary>
        [DataMember]
        public bool? IsSupplierOrdered { get; set; }
        [DataMember]
        public bool? IsOrderAuthorised { get; set; }
        [DataMember]
        public string ExWorkCountryId { get; set; }
        [DataMember]
        public string SupplierPreferredReason { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string SparePartTypeId { get; set; }
        [DataMember]
        public string SparePartTypeName { get; set; }
        [DataMember]
        public DateTime? PurchaseOrderDate { get; set; }
        [DataMember]
        public string BaseCurrency { get; set; }
        [DataMember]
        public decimal? FreightCost { get; set; }
        [DataMember]
        public decimal? BaseFreightCost { get; set; }
        [DataMember]
        public int? CreditDays { get; set; }
        [DataMember]
        public decimal? SupplierOrderLineTotalCost { get; set; }
        [DataMember]
        public string CompanyComplianceDocId { get; set; }
        [DataMember]
        public DateTime? SupplierAuditStartDate { get; set; }
        [DataMember]
        public DateTime? SupplierAuditEndDate { get; set; }
        [DataMember]
        public decimal? PackagingCost { get; set; }
        [DataMember]
        public decimal? BasePackagingCost { get; set; }
        [DataMember]
        public string ItsId { get; set; }
        [DataMember]
        public string AuthReasonCode { get; set; }
        [DataMember]
        public string AuthReasonDesc { get; set; }
        [DataMember]
        public bool IsContracted { get; set; }
        /// <summary>
        /// Non-nullable enum, so an omitted stage deserialises as the enum's zero value.
        /// </summary>
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }
        [DataMember]
        public bool HaveReadNotes { get; set; }
        [DataMember]
        public bool HasDiscountApplied { get; set; }
        [DataMember]
        public bool HasSupplierNotes { get; set; }
        [DataMember]
        public bool IsCompanyCertified { get; set; }
        [DataMember]
        public bool IsCompanyCompliance { get; set; }
        [DataMember]
        public bool IsProformaRequested { get; set; }
        [DataMember]
        public bool IsSupplierAuditCompleted { get; set; }
        /// <summary>
        /// Plain count with no range check here; an omitted value reads as 0.
        /// </summary>
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public bool IsGroupCompany { get; set; }
    }
}
