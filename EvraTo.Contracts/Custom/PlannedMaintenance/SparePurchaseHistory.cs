/*
 * Describes one purchase history entry for a spare: account and department, order name, number and
 * type, order status, priority and certificate status, and the request, order, expected and
 * received dates and ports. It also holds the requested, enquired, ordered, displayed and received
 * quantities.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SparePurchaseHistory
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string CertificateStatus { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        /// <summary>
        /// The dates are DateTime?, so each stage date can be null on its own.
        /// </summary>
        [DataMember]
        public DateTime? ExpectDeliveryDate { get; set; }
        [DataMember]
        public string ExpectedDeliveryPort { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public DateTime? OrderReceivedDate { get; set; }
        [DataMember]
        public string PurchaseOrderStatus { get; set; }
        [DataMember]
        public string PurchaseOrderType { get; set; }
        [DataMember]
        public string ReceivedAtPort { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public string OrdId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        /// <summary>
        /// The quantity fields are int?, so null stays distinct from zero. DisplayOrderQuantity is
        /// held separately from OrderQuantity, and nothing in this type relates the two.
        /// </summary>
        [DataMember]
        public int? DisplayOrderQuantity { get; set; }
        [DataMember]
        public int? OrderQuantity { get; set; }
        [DataMember]
        public int? ReceivedQuantity { get; set; }
        [DataMember]
        public int? RequestedQuantity { get; set; }
        [DataMember]
        public int? EnquiredQuantity { get; set; }
        [DataMember]
        public DateTime? RequisitionDate { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string FreightOrderNumber { get; set; }
        [DataMember]
        public string PurchaseOrderPriority { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        /// <summary>
        /// DocAttachmentCount is a plain int and reads as 0 when unset.
        /// </summary>
        [DataMember]
        public int DocAttachmentCount { get; set; }
    }
}
