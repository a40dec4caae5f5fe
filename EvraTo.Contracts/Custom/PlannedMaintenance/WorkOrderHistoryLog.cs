/*
 * Records one work-order history entry with its counters, remarks and last-update details, as a
 * serializable contract without logic.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderHistoryLog
    {
        /// <summary>
        /// CompletionDate, DueDate and LastUpdatedDate are non-nullable, so a sender that omits one
        /// yields DateTime.MinValue instead of null.
        /// </summary>
        [DataMember]
        public DateTime CompletionDate { get; set; }
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public DateTime LastUpdatedDate { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// The three counters are int?, so null means no reading, which is distinct from a reading
        /// of zero.
        /// </summary>
        [DataMember]
        public int? PwhRunningHours { get; set; }
        [DataMember]
        public int? PwhRevolutions { get; set; }
        [DataMember]
        public int? PwhEvents { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string IndicationTypeId { get; set; }
    }
}
