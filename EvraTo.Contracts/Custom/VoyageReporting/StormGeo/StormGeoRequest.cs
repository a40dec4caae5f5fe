/*
 * Carries request parameters for serialization: an optional StartDate and EndDate window plus
 * ImoNumber, VesselId and ActivityId strings, none of which is checked here.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting.StormGeo
{
    [DataContract]
    public class StormGeoRequest
    {
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ActivityId { get; set; }
    }
}
