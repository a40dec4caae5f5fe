/*
 * Serializable query for reschedule rules. It is keyed by vessel, interval type and job interval
 * type, and adds an optional interval value, a critical flag, a reschedule count and a work-order
 * id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PMSRescheduleRulesRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public int RescheduleCount { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
    }
}
