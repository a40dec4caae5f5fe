/*
 * Input contract that identifies a reschedule by vessel, work order, job and request identifiers,
 * with a status string and an interval. IntervalValue is a non-nullable int, so an omitted value
 * arrives as 0, and IsRangeWO likewise reads false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RescheduleRequest
    {
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PorRequestId { get; set; }
        [DataMember]
        public string RescheduleStatus { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public int IntervalValue { get; set; }
        [DataMember]
        public bool IsRangeWO { get; set; }
        [DataMember]
        public string JobId { get; set; }
    }
}
