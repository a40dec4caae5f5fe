/*
 * Carries one order's invoice and delivery details as a serializable contract: ordered,
 * outstanding, proposed and packaging amounts, order and delivery dates, shipment measures, ports,
 * stage and authorisation. It overlaps with EntityPOInvoiceDeliveryDetail but adds the port
 * strings, OrderStage, VesselCurrencyId and the packaging figures, and has no received or invoiced
 * totals. The two are separate types, so a change to one is not reflected in the other.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class OrderInvoiceDeliveryDetail
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public DateTime? DeliveryDate { get; set; }
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        [DataMember]
        public int? NumberOfPieces { get; set; }
        /// <summary>
        /// OrderExpectedOnPort and OrderReceivedOnPort are plain strings, kept apart from the
        /// expected and received date fields.
        /// </summary>
        [DataMember]
        public string OrderExpectedOnPort { get; set; }
        [DataMember]
        public DateTime? OrderReceivedDate { get; set; }
        [DataMember]
        public decimal? OutstandingDeliveryCost { get; set; }
        [DataMember]
        public decimal? TotalCubicMeters { get; set; }
        [DataMember]
        public decimal? WeightInKG { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// BaseOrderAmount and TotalOrderBaseAmount are non-nullable decimals and default to 0 when
        /// absent, unlike the nullable amounts around them.
        /// </summary>
        [DataMember]
        public decimal BaseOrderAmount { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public decimal? DeliveryCost { get; set; }
        [DataMember]
        public int? DeliveryDays { get; set; }
        [DataMember]
        public decimal? OrderAmount { get; set; }
        [DataMember]
        public DateTime? OrderAuthorisedDate { get; set; }
        [DataMember]
        public DateTime? OrderConfirmedDate { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderReceivedOnPort { get; set; }
        [DataMember]
        public decimal? OutstandingOrderAmount { get; set; }
        [DataMember]
        public decimal? OutstandingTotalAmount { get; set; }
        [DataMember]
        public DateTime? RequisitionDate { get; set; }
        [DataMember]
        public string SupplierReferenceNumber { get; set; }
        [DataMember]
        public decimal TotalOrderBaseAmount { get; set; }
        [DataMember]
        public string TransportMode { get; set; }
        /// <summary>
        /// Non-nullable PurchaseOrderStage, so a stage that is omitted deserializes as the enum's
        /// zero value rather than as null.
        /// </summary>
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrderAuthorisedBy { get; set; }
        [DataMember]
        public string VesselCurrencyId { get; set; }
        [DataMember]
        public DateTime? SupplierDeliveryDate { get; set; }
        [DataMember]
        public decimal? ProposedGoodsServiceAmount { get; set; }
        [DataMember]
        public decimal? ProposedDeliveryAmount { get; set; }
        [DataMember]
        public bool IsMemoReplyPending { get; set; }
        /// <summary>
        /// ProposedPackagingAmount, OutstandingPackagingCost and PackagingCost are nullable like
        /// the matching delivery figures, so null means not supplied rather than zero.
        /// </summary>
        [DataMember]
        public decimal? ProposedPackagingAmount { get; set; }
        [DataMember]
        public decimal? OutstandingPackagingCost { get; set; }
        [DataMember]
        public decimal? PackagingCost { get; set; }
    }
}
