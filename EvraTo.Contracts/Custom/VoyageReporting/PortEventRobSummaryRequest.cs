/*
 * Request contract for a port event ROB summary. It carries vessel, PosId, PsfId and PpfId
 * strings, an optional LatestEventDate, and IncludeAdditionalConsumptions, which is false unless
 * the sender sets it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortEventRobSummaryRequest
    {
        [DataMember]
        public DateTime? LatestEventDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public bool IncludeAdditionalConsumptions { get; set; }
    }
}
