/*
 * Serializable description of a work order linked to a reschedule, used as the element type of
 * RescheduleCounterWODetail.MappedWorkOrder. It carries closing and done dates, job, component,
 * department, rank and interval details, and ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RescheduleLinkedWorkOrder
    {
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public DateTime? DoneDate { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string Department { get; set; }
        /// <summary>
        /// The interval comes as IntervalId, the IntervalType text and a nullable IntervalValue.
        /// </summary>
        [DataMember]
        public string IntervalId { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        /// <summary>
        /// IsDeleted and IsCritical are plain bools that read false when not sent. IsDeleted
        /// travels as data, so receivers must check it themselves.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string RlwId { get; set; }
    }
}
