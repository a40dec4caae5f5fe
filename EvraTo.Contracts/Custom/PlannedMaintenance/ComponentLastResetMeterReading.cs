/*
 * Records a meter's last reset: the reading date, meter condition id and name, current period,
 * current and cumulative readings and remarks, plus a separate broken-meter date and readings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentLastResetMeterReading
    {
        [DataMember]
        public string PprId { get; set; }
        [DataMember]
        public string MlaIdMeterCondition { get; set; }
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public DateTime? ReadingDate { get; set; }
        [DataMember]
        public DateTime? MeterBrokenDate { get; set; }
        [DataMember]
        public int? CurrentPeriod { get; set; }
        [DataMember]
        public int? MeterReading { get; set; }
        [DataMember]
        public int? CumulativeReading { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string MeterCondition { get; set; }
        /// <summary>
        /// The broken-meter readings are nullable independently of MeterBrokenDate, so a date
        /// without readings, or readings without a date, can be represented.
        /// </summary>
        [DataMember]
        public int? MeterBrokenReading { get; set; }
        [DataMember]
        public int? MeterBrokenCumulativeReading { get; set; }
    }
}
