/*
 * Summarises one SEEMP entry for a vessel: a nullable date range and its status as id, short code
 * and description, keyed by an SphId that the header, comment and status request classes also
 * carry.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP
{
    [DataContract]
    public class SEEMPDetailResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string SphId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
    }
}
