/*
 * Searches a vessel's EUMRV details within a date range; both bounds are non-nullable and default
 * to DateTime.MinValue if unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class EumrvDetailSearchRequest
    {
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
