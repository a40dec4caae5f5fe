/*
 * Describes one job due to be triggered. It joins the job's name and class, its condition and
 * status display values, the interval it runs on, and the work order, component and related ids.
 * It carries an original due date and a trigger due date side by side.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class JobsToTrigger
    {
        [DataMember]
        public string ConditionColor { get; set; }
        [DataMember]
        public string ConditionDescription { get; set; }
        [DataMember]
        public string IntervalName { get; set; }
        /// <summary>
        /// Non-nullable, so a job without an interval value still serializes as 0.
        /// </summary>
        [DataMember]
        public int IntervalValue { get; set; }
        [DataMember]
        public string JobClassShortCode { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobClass { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        /// <summary>
        /// Both dates are nullable and independent; no rule here ties TriggerDueDate to
        /// OriginalDueDate.
        /// </summary>
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public DateTime? TriggerDueDate { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
    }
}
