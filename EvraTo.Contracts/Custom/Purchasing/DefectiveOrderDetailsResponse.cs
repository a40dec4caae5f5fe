/*
 * Describes one purchase order linked to defects. It holds order ids and name, and priority,
 * status and type from the shared purchasing enumerations. It also carries department, account,
 * key dates, port, vessel and the count of linked defects.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class DefectiveOrderDetailsResponse
    {
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        /// <summary>
        /// global:: makes the type lookup start at the root namespace, so a nested EvraTo namespace
        /// in this project cannot capture the name.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority Priority { get; set; }
        /// <summary>
        /// Status is nullable while Priority and OrderType are not, so only Status can be nil; the
        /// other two always carry an enum value.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? Status { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType OrderType { get; set; }
        [DataMember]
        public string DepShortcode { get; set; }
        [DataMember]
        public string DeptName { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountDesc { get; set; }
        [DataMember]
        public DateTime? DateEntered { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        [DataMember]
        public DateTime? DateReceived { get; set; }
        /// <summary>
        /// Non-nullable, so absence deserializes as 0 linked defects.
        /// </summary>
        [DataMember]
        public int LinkedDefectCount { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
