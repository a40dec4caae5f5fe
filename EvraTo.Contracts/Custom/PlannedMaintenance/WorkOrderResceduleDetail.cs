/*
 * Carries one reschedule request for a work order as a serializable contract without logic. It
 * holds the due dates and intervals before and after the change, the reason and comments, and the
 * job, status and rank descriptions. Members are serialized by property name, so the names as
 * spelt here are the contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderResceduleDetail
    {
        [DataMember]
        public string RescheduleStatusId { get; set; }
        /// <summary>
        /// PreviousDueDate and CurrentDueDate are nullable and independent, like the Original,
        /// Requested and From dates below; nothing here checks how the dates relate to one another.
        /// </summary>
        [DataMember]
        public DateTime? PreviousDueDate { get; set; }
        [DataMember]
        public DateTime? CurrentDueDate { get; set; }
        /// <summary>
        /// The interval numbers come as an Original, Requested and Rescheduled triple, each with a
        /// From twin. All are int?, so each may be null on its own.
        /// </summary>
        [DataMember]
        public int? OriginalInterval { get; set; }
        [DataMember]
        public int? RequestedInterval { get; set; }
        [DataMember]
        public int? RescheduledInterval { get; set; }
        [DataMember]
        public DateTime? PreviousFromDueDate { get; set; }
        [DataMember]
        public DateTime? CurrentFromDueDate { get; set; }
        [DataMember]
        public int? OriginalFromInterval { get; set; }
        [DataMember]
        public int? RequestedFromInterval { get; set; }
        [DataMember]
        public int? RescheduledFromInterval { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public DateTime? OriginalFromDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedFromDueDate { get; set; }
        /// <summary>
        /// RescheduleCount is nullable here, so null and zero are different states.
        /// </summary>
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string PjsId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string ReasonForRescedule { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string Intervaltype { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string ApproverComment { get; set; }
        [DataMember]
        public string RescheduleStatusName { get; set; }
        [DataMember]
        public string RescheduleStatusShortCode { get; set; }
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string RequestNumber { get; set; }
        [DataMember]
        public string RescheduleTypeId { get; set; }
        [DataMember]
        public string RescheduleType { get; set; }
        [DataMember]
        public string RescheduleRequestNumber { get; set; }
        /// <summary>
        /// IntervalValue and IntervalToValue are non-nullable ints, unlike the interval fields
        /// above, so an omitted value arrives as 0. WorkOrderRescheduleHeaderDetail carries the
        /// same two names as int?.
        /// </summary>
        [DataMember]
        public int IntervalValue { get; set; }
        /// <summary>
        /// IsCritical is a plain bool here but bool? in WorkOrderRescheduleHeaderDetail, so a null
        /// from the header has no direct equivalent in this type.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public int IntervalToValue { get; set; }
    }
}
