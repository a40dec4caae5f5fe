/*
 * Request parameters for a team hierarchy on one vessel, identifying the crew member by CrewId,
 * CrewIdTp, SetId and SvlId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOBTeamStructure
{
    [DataContract]
    public class VesselCrewTeamHierarchyRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        /// <summary>
        /// IsUnsyncCrewRequired defaults to false when the caller leaves it out.
        /// </summary>
        [DataMember]
        public bool IsUnsyncCrewRequired { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string SvlId { get; set; }
    }
}
