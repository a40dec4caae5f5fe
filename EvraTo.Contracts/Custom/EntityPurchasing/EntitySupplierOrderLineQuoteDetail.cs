/*
 * Describes one quoted line from a supplier's reply to an enquiry. It holds the part, the enquired
 * quantity, prices, discount, lead time and notes, plus the supplier order and order line it
 * belongs to.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntitySupplierOrderLineQuoteDetail
    {
        [DataMember]
        public string SupplierOrderLineId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string MakersReference { get; set; }
        [DataMember]
        public int? QuantityEnquired { get; set; }
        /// <summary>
        /// UnitPrice and BaseUnitPrice are separate nullable decimals, as are DiscountPercent and
        /// Discounts. This type computes none of them from the others.
        /// </summary>
        [DataMember]
        public decimal? UnitPrice { get; set; }
        [DataMember]
        public decimal? DiscountPercent { get; set; }
        [DataMember]
        public int? ExWorkDays { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public int? Units { get; set; }
        [DataMember]
        public string SupplierOrderId { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public decimal? BaseUnitPrice { get; set; }
        [DataMember]
        public string UnitOfMeasurement { get; set; }
        [DataMember]
        public int? OrderLineNumber { get; set; }
        [DataMember]
        public decimal? Discounts { get; set; }
        [DataMember]
        public string SupplierCurrency { get; set; }
        /// <summary>
        /// Not nullable, so it reads as 0 when omitted, whereas OrderLineNumber is nullable.
        /// </summary>
        [DataMember]
        public int ItemNo { get; set; }
        /// <summary>
        /// Defaults to false when absent, so the flag is only true when it is sent as true.
        /// </summary>
        [DataMember]
        public bool IsNotQuoted { get; set; }
    }
}
