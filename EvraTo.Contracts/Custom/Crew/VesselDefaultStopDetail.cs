/*
 * Describes a vessel's default port stop: port id and name, an optional crew penalty, and optional
 * duration and frequency in days.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class VesselDefaultStopDetail
    {
        /// <summary>
        /// This is a double, not a decimal, and it is nullable.
        /// </summary>
        [DataMember]
        public double? CrewPenalty { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public int? DurationInDays { get; set; }
        [DataMember]
        public int? FrequencyInDays { get; set; }
    }
}
