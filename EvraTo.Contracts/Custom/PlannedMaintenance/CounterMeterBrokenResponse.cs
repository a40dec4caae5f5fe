/*
 * Returns a broken-meter record with cumulative, current and total readings, the break date and
 * remarks. Each number and the date are nullable, so missing values arrive as null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CounterMeterBrokenResponse
    {
        [DataMember]
        public int? CumulativeReading { get; set; }
        [DataMember]
        public int? CurrentReading { get; set; }
        [DataMember]
        public DateTime? MeterBrokenDate { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public int? TotalMeterReading { get; set; }
    }
}
