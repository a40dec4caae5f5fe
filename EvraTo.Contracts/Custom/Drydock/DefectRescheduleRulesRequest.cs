/*
 * Holds a vessel id, a DwoId and two flags as one request. Both flags default to false when
 * omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Drydock
{
    [DataContract]
    public class DefectRescheduleRulesRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public bool IsAddEditDefect { get; set; }
        [DataMember]
        public bool IsPlannedForDryDock { get; set; }
    }
}
