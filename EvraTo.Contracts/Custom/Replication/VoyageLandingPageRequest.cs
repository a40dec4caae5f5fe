/*
 * Landing-page query for a date, fleet, menu type and vessel, narrowed by a list of vessel ratings
 * that may be null; CurrentDate is non-nullable and reads DateTime.MinValue when omitted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class VoyageLandingPageRequest
    {
        [DataMember]
        public DateTime CurrentDate { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> VesselRatings { get; set; }
    }
}
