/*
 * Groups a team key and its four role flags with the crew and berth entries assigned to it, as one
 * serializable contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOBTeamStructure
{
    [DataContract]
    public class TeamResponsibilityDetailsResponse
    {
        /// <summary>
        /// Both lists are reference members with no initializer, so they stay null until a producer
        /// assigns them.
        /// </summary>
        [DataMember]
        public List<TeamCrewDetail> TeamCrewDetail { get; set; }
        [DataMember]
        public bool IsWKRDataAdmin { get; set; }
        [DataMember]
        public List<TeamBerthDetail> TeamBerthDetail { get; set; }
        [DataMember]
        public string CthId { get; set; }
        [DataMember]
        public bool IsWKRApprover { get; set; }
        [DataMember]
        public bool IsAppraiser { get; set; }
        [DataMember]
        public bool IsApprover { get; set; }
        [DataMember]
        public bool IsSignOff { get; set; }
    }
}
