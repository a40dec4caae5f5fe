/*
 * Summarizes a sea passage for serialization: from and to dates, port names and country codes, a
 * decimal TotalDistance and a VesselProfileType string. Every member may be null, and the code
 * sets no order between FromDate and ToDate.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class SeaPassageSummary
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public decimal? TotalDistance { get; set; }
        [DataMember]
        public string FromPortName { get; set; }
        [DataMember]
        public string FromCountryCode { get; set; }
        [DataMember]
        public string ToPortName { get; set; }
        [DataMember]
        public string ToCountryCode { get; set; }
        [DataMember]
        public string VesselProfileType { get; set; }
    }
}
