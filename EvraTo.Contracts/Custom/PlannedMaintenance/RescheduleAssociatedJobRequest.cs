/*
 * Request for rescheduling jobs associated with a parent component on a vessel. IntervalToValue
 * pairs with IntervalValue for a range, flagged by IsRangeWO. RescheduleCount and IsRangeWO read 0
 * and false when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RescheduleAssociatedJobRequest
    {
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public int RescheduleCount { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public int? IntervalToValue { get; set; }
        [DataMember]
        public bool IsRangeWO { get; set; }
    }
}
