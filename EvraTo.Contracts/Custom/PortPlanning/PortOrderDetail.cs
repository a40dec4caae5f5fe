/*
 * One purchase order row tied to a port. Status, type and priority are held as nullable enums from
 * the shared purchasing enumerations, alongside delivery, responsibility and user fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortOrderDetail
    {
        /// <summary>
        /// Nullable enum: null means no status was given, which a plain enum could not tell apart
        /// from its default member. DataContractSerializer writes enum values by member name, so
        /// renaming a member of the shared enum changes this contract.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrderStatus { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? OrderType { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority { get; set; }
        /// <summary>
        /// Nullable date, so an order with no expected delivery is sent as null.
        /// </summary>
        [DataMember]
        public DateTime? ExpectDeliveryDate { get; set; }
        [DataMember]
        public string ResponsibilityId { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
