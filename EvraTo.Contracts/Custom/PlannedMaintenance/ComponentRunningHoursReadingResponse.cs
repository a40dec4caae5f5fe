/*
 * Returns one counter reading. RunDate and RunningHours are value types and always hold a value,
 * while TotalMeterReading is nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentRunningHoursReadingResponse
    {
        [DataMember]
        public DateTime RunDate { get; set; }
        [DataMember]
        public int RunningHours { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public int? TotalMeterReading { get; set; }
    }
}
