/*
 * One row of a purchase order search result as a serializable contract. It covers vessel identity,
 * the order number, title and dates, account code, stage, status, type and priority, supplier and
 * receiver, amounts with currencies, authorisation limits and tracking text. Nearly every value is
 * nullable, so a row can leave out any field it lacks. OwnerAuthorise is the only non-nullable
 * value and reads as 0 when omitted.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class PurchaseOrderSearchResponse
    {
        [DataMember]
        public decimal? OrderTotalAmountBase { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselImo { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? RequisitionDate { get; set; }
        [DataMember]
        public DateTime? PurchaseOrderDate { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string AccountCodeId { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        /// <summary>
        /// Stage, status, type and priority are all nullable here, whereas OrderPreview makes
        /// status, type and stage non-nullable. Code that copies values between the two must decide
        /// what a null becomes.
        /// </summary>
        [DataMember]
        public PurchaseOrderStage? OrderStage { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrderStatus { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? OrderType { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        /// <summary>
        /// The property name is also the serialized element name, so renaming it changes what both
        /// ends exchange.
        /// </summary>
        [DataMember]
        public DateTime? ConfiremedDate { get; set; }
        [DataMember]
        public DateTime? ExpectedDate { get; set; }
        [DataMember]
        public int? AuthLevel { get; set; }
        [DataMember]
        public string ExpectedPort { get; set; }
        [DataMember]
        public string OrderReceiver { get; set; }
        /// <summary>
        /// Nullable CompanyTypeEnum from the Common enumerations, sitting beside the OrderReceiver
        /// text.
        /// </summary>
        [DataMember]
        public CompanyTypeEnum? OrderReceiverType { get; set; }
        /// <summary>
        /// OrderAmountInUSD is carried separately from OrderTotalAmount, OrderTotalAmountBase and
        /// OrderCost, and none of these is derived from another in this contract.
        /// </summary>
        [DataMember]
        public decimal? OrderAmountInUSD { get; set; }
        [DataMember]
        public decimal? VesselLimit { get; set; }
        [DataMember]
        public decimal? OfficeLimit { get; set; }
        [DataMember]
        public decimal? AuthLevel1Limit { get; set; }
        [DataMember]
        public decimal? ClientLimit { get; set; }
        [DataMember]
        public bool? ProformaAuthReqd { get; set; }
        [DataMember]
        public decimal? OrderTotalAmount { get; set; }
        /// <summary>
        /// OrderCurId and CurrencyId are two separate currency fields with nothing here tying them
        /// together, so do not assume they match.
        /// </summary>
        [DataMember]
        public string OrderCurId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public decimal? OrderCost { get; set; }
        [DataMember]
        public decimal? OrderBalance { get; set; }
        [DataMember]
        public string TrackingComment { get; set; }
        [DataMember]
        public string OrderProjectDescription { get; set; }
        [DataMember]
        public DateTime? OrdDeliveryDate { get; set; }
        [DataMember]
        public decimal? AuthLevel2Limit { get; set; }
        [DataMember]
        public decimal? AuthLevel3Limit { get; set; }
        [DataMember]
        public bool? DryDock { get; set; }
        /// <summary>
        /// A byte rather than a bool, so it can carry any value from 0 to 255.
        /// </summary>
        [DataMember]
        public byte OwnerAuthorise { get; set; }
        [DataMember]
        public string VLKCatalogSource { get; set; }
    }
}
