/*
 * Serializable data contract carrying a supplier's quote against one order line: unit price,
 * discount percent, ex-works days and free-text notes. The price, discount and days are nullable,
 * so an unset value differs from zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.EntityPurchasing
{
    [DataContract]
    public class EntitySupplierOrderLineQuote
    {
        [DataMember]
        public string SupplierOrderLineId { get; set; }
        [DataMember]
        public decimal? UnitPrice { get; set; }
        [DataMember]
        public decimal? DiscountPercent { get; set; }
        [DataMember]
        public int? ExWorkDays { get; set; }
        [DataMember]
        public string Notes { get; set; }
    }
}
