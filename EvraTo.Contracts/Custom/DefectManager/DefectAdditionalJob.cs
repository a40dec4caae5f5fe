/*
 * Describes one job held under a DwoId: its schedule (due and last-done dates, interval value and
 * interval type), component, job type, responsibility, status and criticality.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectAdditionalJob
    {
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// The interval value is a bare int with no unit. Consumers read it together with
        /// IntervalType or IntervalTypeShortCode, which are separate members.
        /// </summary>
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public DateTime? LastDoneDate { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        /// <summary>
        /// Nullable, so null means criticality is unknown, which is distinct from false. IsDeleted
        /// below is not nullable.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public string ResponsibilityShortCode { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string DwrId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
