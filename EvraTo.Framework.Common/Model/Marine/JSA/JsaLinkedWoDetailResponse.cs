/*
 * Serializable description of one work order linked for a vessel: component and job, status, job
 * type, due date, interval and frequency details, responsible rank, and estimated start and end
 * dates. Most fields come as id plus text pairs, such as WorkOrderStatusId with
 * WorkOrderStatusDescription or ResponsibleRankId with its short code and description, so the
 * display text travels with each id and needs no second lookup.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.JSA
{
    [DataContract]
    public class JsaLinkedWoDetailResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        /// <summary>
        /// Status and Type are separate strings from the WorkOrderStatusId and JobTypeId pairs;
        /// this class does not tie them together.
        /// </summary>
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string WorkOrderStatusDescription { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        /// <summary>
        /// DueDate and both interval values are nullable, so a job may carry neither a fixed date
        /// nor an interval.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public int? IntervalFromValue { get; set; }
        [DataMember]
        public string FrequencyTypeId { get; set; }
        [DataMember]
        public string FrequencyType { get; set; }
        [DataMember]
        public string FrequencyTypeShortCode { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string ResponsibleRankDescription { get; set; }
        [DataMember]
        public string JjdId { get; set; }
        [DataMember]
        public string JobNumber { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string RescheduleStatusId { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        /// <summary>
        /// The estimated start and end dates are independent nullable values; nothing here checks
        /// that start comes before end.
        /// </summary>
        [DataMember]
        public DateTime? JobEstimatedStartDate { get; set; }
        [DataMember]
        public DateTime? JobEstimatedEndDate { get; set; }
    }
}
