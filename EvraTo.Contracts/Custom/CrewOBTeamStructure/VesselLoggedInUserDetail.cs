/*
 * Holds the identifiers CrewId, CrwIdTp, SetId and SvlId for a vessel user as a serializable
 * contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOBTeamStructure
{
    [DataContract]
    public class VesselLoggedInUserDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string SvlId { get; set; }
    }
}
