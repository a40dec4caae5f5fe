/*
 * A small serializable request holding a lineup id, a vessel id and three plain bool switches,
 * each of which reads false when it is not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewChangeDetail
    {
        [DataMember]
        public bool IsChangePersonalRank { get; set; }
        [DataMember]
        public bool IsCloseLineup { get; set; }
        [DataMember]
        public bool IsCrewStructureApplicable { get; set; }
        [DataMember]
        public string LnpId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
