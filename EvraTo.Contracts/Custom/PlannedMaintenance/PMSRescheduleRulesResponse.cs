/*
 * Serializable reschedule rule. It holds nullable numeric values named FromValue, ToValue,
 * MonthsValue, PercentValue and Value, the interval and job interval types and critical flag they
 * apply to, and a CanReschedule flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PMSRescheduleRulesResponse
    {
        [DataMember]
        public int? Value { get; set; }
        [DataMember]
        public int? ToValue { get; set; }
        [DataMember]
        public int? MonthsValue { get; set; }
        [DataMember]
        public int? PercentValue { get; set; }
        [DataMember]
        public int? FromValue { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public bool CanReschedule { get; set; }
    }
}
