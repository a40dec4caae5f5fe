/*
 * Carries three request values, VesselId, PortId and an optional StartDate, any of which may be
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class UpcomingPortCallRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
    }
}
