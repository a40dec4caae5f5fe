/*
 * Cost summary for a purchase order as a serializable contract, with the currency and supplier
 * reference. It splits amounts into goods/services, delivery and packaging, each as ordered,
 * outstanding and proposed, alongside the totals. All amounts are nullable.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SummaryPurchaseOrderCost
    {
        [DataMember]
        public string SupplierReference { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public decimal? DeliveryAmount { get; set; }
        [DataMember]
        public decimal? GoodsServiceAmount { get; set; }
        [DataMember]
        public decimal? ProposedDeliveryAmount { get; set; }
        [DataMember]
        public decimal? ProposedGoodsServiceAmount { get; set; }
        [DataMember]
        public decimal? OutstandingGoodsServicesAmount { get; set; }
        [DataMember]
        public decimal? OutstandingDeliveryAmount { get; set; }
        /// <summary>
        /// Totals are carried as given and not computed. For example, GoodsServiceAmount 100,
        /// DeliveryAmount 20 and PackagingAmount 5 do not make TotalOrderAmount 125 unless the
        /// sender sets it to that.
        /// </summary>
        [DataMember]
        public decimal? TotalOrderAmount { get; set; }
        [DataMember]
        public decimal? TotalOutstandingAmount { get; set; }
        [DataMember]
        public decimal? TotalProposedAmount { get; set; }
        [DataMember]
        public string LastPOCurrencyChangeLog { get; set; }
        [DataMember]
        public decimal? PackagingAmount { get; set; }
        [DataMember]
        public decimal? OutstandingPackagingAmount { get; set; }
        [DataMember]
        public decimal? ProposedPackagingAmount { get; set; }
    }
}
