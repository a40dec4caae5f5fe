/*
 * One received order line: order number, supplier, company id, port, date, quantity and unit cost,
 * plus order status and priority.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class OrderLineHistoryResponse
    {
        [DataMember]
        public decimal CostPerUnit { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string ReceivedPort { get; set; }
        [DataMember]
        public int ReceivedQty { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// Enum members from the purchasing enumerations, serialized as enum member names rather
        /// than numbers, so the names must match on both ends. OrderStatus is non-nullable, while
        /// OrderPriority may be null.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority { get; set; }
    }
}
