/*
 * Represents one team node whose ChildDetail holds nested nodes of the same type, so a whole team
 * tree serializes recursively from its root; ChildDetail is null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOBTeamStructure
{
    [DataContract]
    public class VesselCrewTeamHierarchyResponse
    {
        [DataMember]
        public string CthId { get; set; }
        [DataMember]
        public string TeamName { get; set; }
        [DataMember]
        public string ParentCthId { get; set; }
        [DataMember]
        public int TeamSeqNo { get; set; }
        [DataMember]
        public List<VesselCrewTeamHierarchyResponse> ChildDetail { get; set; }
    }
}
