/*
 * Summarises a purchase order's cost position as a serializable contract, keyed by CoyId and
 * OrderNo. It splits ordered, outstanding, received and invoiced amounts into goods/services,
 * delivery and tax. Every amount is nullable, so a missing figure arrives as null rather than 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class EntitySummaryPurchaseOrderCost
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string SupplierReference { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public decimal? DeliveryAmount { get; set; }
        [DataMember]
        public decimal? GoodsServiceAmount { get; set; }
        [DataMember]
        public decimal? OutstandingGoodsServicesAmount { get; set; }
        [DataMember]
        public decimal? OutstandingDeliveryAmount { get; set; }
        /// <summary>
        /// TotalOrderAmount and TotalOutstandingAmount are carried exactly as sent. They are not
        /// computed from the goods and delivery parts here, so nothing keeps them equal to those
        /// sums.
        /// </summary>
        [DataMember]
        public decimal? TotalOrderAmount { get; set; }
        [DataMember]
        public decimal? TotalOutstandingAmount { get; set; }
        [DataMember]
        public string LastPOCurrencyChangeLog { get; set; }
        [DataMember]
        public decimal? TotalReceivedGoodsAmount { get; set; }
        [DataMember]
        public decimal? TotalReceivedDeliveryAmount { get; set; }
        [DataMember]
        public decimal? TotalInvoicedGoodsAmount { get; set; }
        [DataMember]
        public decimal? TotalInvoicedDeliveryAmount { get; set; }
        [DataMember]
        public decimal? TotalInvoicedTaxAmount { get; set; }
    }
}
