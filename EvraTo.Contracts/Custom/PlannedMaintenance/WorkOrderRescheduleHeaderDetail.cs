/*
 * Carries the header shown for a reschedule request: the current due date and interval, reschedule
 * count, criticality and guideline text.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderRescheduleHeaderDetail
    {
        [DataMember]
        public string IntervalTypeShortName { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Every number, the due date and IsCritical are nullable here, so any of them can be
        /// absent. WorkOrderResceduleDetail holds IntervalValue, IntervalToValue and IsCritical as
        /// non-nullable.
        /// </summary>
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public int? IntervalToValue { get; set; }
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string RescheduleStatusId { get; set; }
        /// <summary>
        /// PorRequestId and PorId are distinct members, and this type doesn't relate them.
        /// </summary>
        [DataMember]
        public string PorRequestId { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        [DataMember]
        public string JobIntervalType { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string GuidelineText { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
