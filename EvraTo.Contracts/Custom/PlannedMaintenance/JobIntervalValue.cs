/*
 * Describes one interval value of a job, marked calendar-based or not by IsCalendarBased. An
 * IsDeleted flag travels in the same payload.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class JobIntervalValue
    {
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public bool IsCalendarBased { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// IntervalValue and ToIntervalValue are both nullable and independent; nothing here orders
        /// the two or requires either one.
        /// </summary>
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public int? ToIntervalValue { get; set; }
        [DataMember]
        public string EventDescription { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string PjvId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
    }
}
