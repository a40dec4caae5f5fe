/*
 * Holds one weather observation with the time it was recorded. Wind speed is decimal?, while
 * direction and force are free-text strings, so force cannot be compared numerically without
 * parsing.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class NoonReport24Hweather
    {
        [DataMember]
        public DateTime? PhwRecordedAt { get; set; }
        [DataMember]
        public decimal? PhwWindSpeed { get; set; }
        [DataMember]
        public string PhwWindDir { get; set; }
        [DataMember]
        public string PhwWindForce { get; set; }
    }
}
