/*
 * Request naming a vessel, port and port call, with StartDate and EndDate nullable so a caller can
 * leave either out.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortCrewLineupRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
    }
}
