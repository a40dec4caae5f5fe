/*
 * Summarises one order as a serializable row with VmaId, VmaSourcePkId and VmaRelatedPkId: dates,
 * status, type, priority, department, delivery, account and cost figures. Status and
 * PurchaseOrderPriority are nullable enums while OrderType is not, and StatusCode is a separate
 * free string sent next to the Status enum.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class LinkedOrderRequisitionDetail
    {
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        /// <summary>
        /// The global:: alias resolves the enum path from the root namespace, independent of any
        /// names declared nearer.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? Status { get; set; }
        /// <summary>
        /// Not nullable, so an omitted OrderType arrives as the enum's zero value, unlike the
        /// nullable Status and priority.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType OrderType { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? PurchaseOrderPriority { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        [DataMember]
        public string ExpectedPort { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string StatusCode { get; set; }
        /// <summary>
        /// OrderCost and OrderLinesCount are non-nullable, so an unset value is sent as 0, the same
        /// as a genuine zero.
        /// </summary>
        [DataMember]
        public decimal OrderCost { get; set; }
        [DataMember]
        public int OrderLinesCount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string VmaSourcePkId { get; set; }
        [DataMember]
        public string VmaRelatedPkId { get; set; }
    }
}
