/*
 * Describes spare parts blocked for a job. It holds the block's source, the component and job
 * names, and the job type and work order status, each as a short code and description pair. It
 * also carries the interval, the due-date fields, responsibility, the blocked and required
 * quantities, who requested the block and when, and a critical flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class BlockedSpareDetail
    {
        /// <summary>
        /// The source is given by a type id in MlaIdSource and an id in SourceId, with
        /// SourceDescription and SourceHistoryId as companion fields further down.
        /// </summary>
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrParentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string WorkOrderStatusShortCode { get; set; }
        [DataMember]
        public string WorkOrderStatusDescription { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public int? IntervalFromValue { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// FromDueDate and ToDueDate sit alongside DueDate and are each nullable, so any of the
        /// three can be missing.
        /// </summary>
        [DataMember]
        public DateTime? FromDueDate { get; set; }
        [DataMember]
        public DateTime? ToDueDate { get; set; }
        [DataMember]
        public string ResponsibilityShortCode { get; set; }
        [DataMember]
        public string ResponsibilityDescription { get; set; }
        /// <summary>
        /// TotalBlockedQuantity and QuantityRequired are separate nullable counts, and nothing in
        /// the type keeps one within the other.
        /// </summary>
        [DataMember]
        public int? TotalBlockedQuantity { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string SourceDescription { get; set; }
        [DataMember]
        public string SourceHistoryId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public int? QuantityRequired { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted flag reads as false.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
    }
}
