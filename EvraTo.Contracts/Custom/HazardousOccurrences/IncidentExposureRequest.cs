/*
 * Request contract pairing one vessel with a date range and two hour figures; all five properties
 * are data members serialized under their property names.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class IncidentExposureRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public short Hours { get; set; }
        [DataMember]
        public int ExpHours { get; set; }
    }
}
