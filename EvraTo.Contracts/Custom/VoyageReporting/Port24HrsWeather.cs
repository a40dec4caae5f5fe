/*
 * Weather reading contract for a port record: a PphId, a recorded time, current wave, swell and
 * wind direction and wind force as strings, and an optional decimal WindSpeed.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class Port24HrsWeather
    {
        [DataMember]
        public string PphId { get; set; }
        /// <summary>
        /// Not nullable, so an unset reading serializes default(DateTime).
        /// </summary>
        [DataMember]
        public DateTime RecorderAt { get; set; }
        [DataMember]
        public string CurrentWaveDirection { get; set; }
        [DataMember]
        public string SwellDirectionId { get; set; }
        [DataMember]
        public string WindDirectionId { get; set; }
        [DataMember]
        public string WindForceId { get; set; }
        [DataMember]
        public decimal? WindSpeed { get; set; }
    }
}
