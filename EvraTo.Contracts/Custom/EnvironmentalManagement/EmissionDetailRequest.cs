/*
 * Selects emission details for one vessel, one EmissionType and a date range; an omitted
 * EmissionType deserializes as its first member, CO2.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EmissionDetailRequest
    {
        [DataMember]
        public EmissionType EmissionType { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
