/*
 * Sea passage record with voyage and position ids, two port references, dates, distance, two
 * speeds, a crew figure and a byte WeatherOut, serialized as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class AutoLogSeaPassage
    {
        [DataMember]
        public float? AverageSpeed { get; set; }
        [DataMember]
        public decimal? Crew { get; set; }
        [DataMember]
        public float? Distance { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        /// <summary>
        /// PortFrom and PortTo are empty data contracts, so they serialize as empty elements and
        /// carry only whether they are present or null.
        /// </summary>
        [DataMember]
        public AutoLogSeaPassageTypes.PortFrom PortFrom { get; set; }
        [DataMember]
        public AutoLogSeaPassageTypes.PortTo PortTo { get; set; }
        [DataMember]
        public string PosId { get; set; }
        /// <summary>
        /// This field is double and non-nullable, unlike the float? AverageSpeed. A missing value
        /// reads as 0, and copying it into a float needs an explicit cast.
        /// </summary>
        [DataMember]
        public double SeaPassageAverageSpeed { get; set; }
        [DataMember]
        public string Trade { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public byte WeatherOut { get; set; }
    }
}
