/*
 * Response contract describing one linked work order: its identifiers, its job type, interval,
 * status and responsibility rank as coded values, its due date and its reschedule data.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class LinkedWorkOrderDetail
    {
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// Nullable, so a work order without a due date arrives as null.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        /// <summary>
        /// Each coded value (interval type, job type, status) appears as an id, a short code and a
        /// description kept side by side, and nothing here keeps them consistent, so the producer
        /// must fill all three together.
        /// </summary>
        [DataMember]
        public string IndicationTypeId { get; set; }
        [DataMember]
        public string IntervalTypeDescription { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        /// <summary>
        /// IntervalValue and IntervalToValue are nullable ints, so an absent value stays null
        /// rather than reading as 0.
        /// </summary>
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string ParentPtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// Nullable, so null means no count was supplied, which is distinct from 0; RescheduleType
        /// is a separate free string.
        /// </summary>
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string ResponsibilityRankDescription { get; set; }
        [DataMember]
        public string ResponsibilityRankShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string WorkOrderName { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public int? IntervalToValue { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string RelatedToId { get; set; }
        [DataMember]
        public string RescheduleType { get; set; }
    }
}
