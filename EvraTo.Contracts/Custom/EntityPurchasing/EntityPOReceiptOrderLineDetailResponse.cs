/*
 * Carries one received purchase-order line back to the caller, with its quantities, prices, status
 * and identifiers. Only members marked DataMember are serialized, and each goes under its property
 * name, so renaming a property changes the contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityPOReceiptOrderLineDetailResponse
    {
        [DataMember]
        public bool IsAsset { get; set; }
        [DataMember]
        public bool IsInvoiced { get; set; }
        /// <summary>
        /// Nullable, so null means no damaged count was sent, which differs from an explicit 0.
        /// OrderedQty and ReceivedQty are not nullable and read as 0 when omitted.
        /// </summary>
        [DataMember]
        public int? DamagedQty { get; set; }
        [DataMember]
        public decimal? Discount { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public int? InvoicedQty { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public int OrderLineNo { get; set; }
        [DataMember]
        public string OrderStatus { get; set; }
        [DataMember]
        public int OrderedQty { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        /// <summary>
        /// Not nullable, so an omitted date reads as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime ReceivedDate { get; set; }
        [DataMember]
        public int ReceivedQty { get; set; }
        [DataMember]
        public string RefNo { get; set; }
        [DataMember]
        public string SerialNo { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// TotalPrice and UnitPrice are carried as sent, and this type computes neither from the
        /// other.
        /// </summary>
        [DataMember]
        public decimal? TotalPrice { get; set; }
        [DataMember]
        public string UOM { get; set; }
        [DataMember]
        public decimal? UnitPrice { get; set; }
    }
}
