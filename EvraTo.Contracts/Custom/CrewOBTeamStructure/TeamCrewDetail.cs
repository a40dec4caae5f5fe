/*
 * Identifies one crew member by CrewId, CrewIdTemp and SetId, so team responsibility lists can
 * carry crew entries.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOBTeamStructure
{
    [DataContract]
    public class TeamCrewDetail
    {
        [DataMember]
        public string CrewIdTemp { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
    }
}
