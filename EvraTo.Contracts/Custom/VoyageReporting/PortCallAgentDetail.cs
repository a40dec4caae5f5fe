/*
 * Holds up to three agents for a port call as fixed slots. Each slot has an id string and a
 * matching status string, and an unused slot stays null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortCallAgentDetail
    {
        [DataMember]
        public string Agent1Id { get; set; }
        [DataMember]
        public string Agent2Id { get; set; }
        [DataMember]
        public string Agent3Id { get; set; }
        [DataMember]
        public string Agent1Status { get; set; }
        [DataMember]
        public string Agent2Status { get; set; }
        [DataMember]
        public string Agent3Status { get; set; }
    }
}
