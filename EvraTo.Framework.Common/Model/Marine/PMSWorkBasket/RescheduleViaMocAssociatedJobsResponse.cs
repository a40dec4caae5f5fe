/*
 * Describes one job linked to a work order that is being rescheduled via Moc. It covers the job's
 * work order, component, job type, status, responsible rank and schedule. The schedule values come
 * in parallel sets named by prefix: Original, Requested and Approved. Each set has a due date, a
 * from due date, an interval and a from interval, and they sit beside the current DueDate and
 * IntervalValue. Instances travel inside
 * RescheduleWorkOrderViaMocDetail.AssociatedJobsToReschedule.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSWorkBasket
{
    [DataContract]
    public class RescheduleViaMocAssociatedJobsResponse
    {
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public bool CanRescheduleWO { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public DateTime? ApprovedDueDate { get; set; }
        [DataMember]
        public DateTime? ApprovedFromDueDate { get; set; }
        [DataMember]
        public int? ApprovedFromInterval { get; set; }
        [DataMember]
        public int? ApprovedInterval { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentMaker { get; set; }
        [DataMember]
        public string ComponentModel { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string IntervalDescription { get; set; }
        [DataMember]
        public string IntervalShortCode { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        /// <summary>
        /// IsCritical and IsDeleted are plain bools, unlike the nullable fields around them, so
        /// they cannot carry an unknown state and read false when absent.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        /// <summary>
        /// This is nullable, so null stays distinct from zero hours left.
        /// </summary>
        [DataMember]
        public int? LeftHours { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public DateTime? OriginalFromDueDate { get; set; }
        [DataMember]
        public int? OriginalFromInterval { get; set; }
        [DataMember]
        public int? OriginalInterval { get; set; }
        [DataMember]
        public string PorRequestId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedFromDueDate { get; set; }
        [DataMember]
        public int? RequestedFromInterval { get; set; }
        [DataMember]
        public int? RequestedInterval { get; set; }
        /// <summary>
        /// Null means no count was sent and is not turned into zero.
        /// </summary>
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string RescheduleStatusDescription { get; set; }
        [DataMember]
        public string RescheduleStatusId { get; set; }
        [DataMember]
        public string RescheduleStatusShortCode { get; set; }
        [DataMember]
        public string RescheduleType { get; set; }
        [DataMember]
        public string ResponsibleRankDescription { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        /// <summary>
        /// ToDueDate and ToIntervalValue have no Original, Requested or Approved counterpart in
        /// this type.
        /// </summary>
        [DataMember]
        public DateTime? ToDueDate { get; set; }
        [DataMember]
        public int? ToIntervalValue { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
    }
}
