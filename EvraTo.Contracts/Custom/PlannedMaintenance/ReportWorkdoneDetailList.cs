/*
 * Serializable row for a list of work done. It holds schedule dates, last counter values, work
 * order, component and job identity, status, job type, frequency, responsible rank and reschedule
 * state. Dates and counters are nullable, so a missing one is null rather than 0 or
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReportWorkdoneDetailList
    {
        /// <summary>
        /// Frequency is int? here but decimal? in ReportWorkOrder; its type comes further down as
        /// an id, text and short code.
        /// </summary>
        [DataMember]
        public int? Frequency { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        /// <summary>
        /// The three JobLast readings and LastRuntime are nullable whole numbers, null when not
        /// sent.
        /// </summary>
        [DataMember]
        public int? JobLastRunningHours { get; set; }
        [DataMember]
        public int? JobLastRevolutions { get; set; }
        [DataMember]
        public int? JobLastEvents { get; set; }
        [DataMember]
        public int? LastRuntime { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string PjsId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        /// <summary>
        /// Status is a free string alongside WorkOrderStatusId and WorkOrderStatusDescription; they
        /// are separate members and nothing here links them.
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
        public string SystemAreaId { get; set; }
        [DataMember]
        public string RescheduleStatus { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string MlaIndicationTypeId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string ParentPtrId { get; set; }
        /// <summary>
        /// A plain bool, so a row sent without it reads false.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
    }
}
