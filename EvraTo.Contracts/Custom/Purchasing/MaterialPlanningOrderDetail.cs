/*
 * Carries one order used in material planning, serialized by DataContractSerializer under its
 * property names.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class MaterialPlanningOrderDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority { get; set; }
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        /// <summary>
        /// Unlike OrderPriority, OrderStatus is not nullable, so it holds the enum's zero value
        /// when never assigned.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public int OrderedQuantity { get; set; }
    }
}
