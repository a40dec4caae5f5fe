/*
 * Describes one team node of a vessel's team structure: its own key, parent key, level, name and
 * sequence number, with an active flag, as a serializable data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOBTeamStructure
{
    [DataContract]
    public class OnboardCrewTeamDetail
    {
        [DataMember]
        public string CthId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string ParentCthId { get; set; }
        [DataMember]
        public string TeamLevel { get; set; }
        [DataMember]
        public string TeamName { get; set; }
        [DataMember]
        public int TeamSeqNo { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
