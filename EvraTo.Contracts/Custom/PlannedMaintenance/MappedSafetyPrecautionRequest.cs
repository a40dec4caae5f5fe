/*
 * Sends a list of safety precaution entries for one source and source type. Each entry repeats its
 * own source fields, and nothing here makes them match.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MappedSafetyPrecautionRequest
    {
        [DataMember]
        public List<MappedSafetyPrecautionResponse> SafetyPrecautionList { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string MlaIdSourceType { get; set; }
    }
}
