/*
 * Describes one work order for a certificate report. It holds the job, its type and interval, the
 * due, original due and last completed dates, and the work done date with remarks. It also carries
 * the status, reschedule ids and a list of supporting work order ids.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CertificateReportWorkOrder
    {
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string GuidelineTemplate { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string WorkOrderName { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string JobType { get; set; }
        /// <summary>
        /// IntervalType text and JobIntervalTypeId are separate fields, and nothing in this type
        /// keeps them in step.
        /// </summary>
        [DataMember]
        public string IntervalType { get; set; }
        /// <summary>
        /// A non-nullable int while FromRangeIntervalValue is nullable, so an unset Interval reads
        /// as zero but FromRangeIntervalValue can arrive as null.
        /// </summary>
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        /// <summary>
        /// OriginalDueDate sits beside DueDate with HasRescheduled, a non-nullable flag that reads
        /// as false when omitted.
        /// </summary>
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public bool HasRescheduled { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string WorkOrderStatusShortCode { get; set; }
        [DataMember]
        public string WorkOrderStatusDescription { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string ReschedulePorRequestId { get; set; }
        [DataMember]
        public string ReschedulePorId { get; set; }
        [DataMember]
        public int? FromRangeIntervalValue { get; set; }
        [DataMember]
        public DateTime? FromDueDate { get; set; }
        [DataMember]
        public bool? IsComponentActiveWhileRWD { get; set; }
        /// <summary>
        /// The list is null when the sender omits it, so callers need a null check before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<string> SupportingWorkOrderIds { get; set; }
    }
}
