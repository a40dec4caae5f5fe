/*
 * A flat data contract row that names a reschedule and its work order by PorId and PwoId, with its
 * interval value or due date and display names for the component, job, job type and interval type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReschedulePendingAck
    {
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        /// <summary>
        /// IntervalTypeId and IntervalType travel together as the identifier and its readable text.
        /// Either may be null when unset.
        /// </summary>
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
    }
}
