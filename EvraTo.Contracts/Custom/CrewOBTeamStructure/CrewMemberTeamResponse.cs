/*
 * Carries one crew member's team assignment and five role flags as a data contract; only members
 * marked DataMember are serialized, each under its own property name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOBTeamStructure
{
    [DataContract]
    public class CrewMemberTeamResponse
    {
        [DataMember]
        public string CthId { get; set; }
        [DataMember]
        public string TeamName { get; set; }
        [DataMember]
        public bool IsAppraiser { get; set; }
        [DataMember]
        public bool IsApprover { get; set; }
        [DataMember]
        public bool IsSignOff { get; set; }
        [DataMember]
        public bool IsWKRApprover { get; set; }
        [DataMember]
        public bool IsWKRDataAdmin { get; set; }
    }
}
