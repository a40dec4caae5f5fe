/*
 * Holds one order's details as a data contract, so each property marked as a data member is
 * serialized under its own name. The class has no logic, and values pass through exactly as set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectRequisition
    {
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType OrderType { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority Priority { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? Status { get; set; }
        [DataMember]
        public string DrqId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string ExpectedPort { get; set; }
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public int? LinkedDefect { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
