/*
 * Holds one meter-mode reading: the mode id and name, a reading date and three nullable reading
 * figures.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentFuelCounterReadingDetail
    {
        [DataMember]
        public string MeterMode { get; set; }
        [DataMember]
        public string MlaIdMeterMode { get; set; }
        [DataMember]
        public int? MeterReading { get; set; }
        [DataMember]
        public DateTime? ReadingDate { get; set; }
        [DataMember]
        public int? Reading { get; set; }
        /// <summary>
        /// Nullable, so an unknown cumulative total is nil rather than 0.
        /// </summary>
        [DataMember]
        public int? CumulativeReading { get; set; }
    }
}
