/*
 * Carries one crew member's ids (CrewId, CrewIdTemp), a CamId, an MlaId and a list of location ids
 * as a single DataContract request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class MapCrewAuthorityRequest
    {
        [DataMember]
        public string CamId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTemp { get; set; }
        /// <summary>
        /// LocationIds is null, not an empty list, when the sender omits it.
        /// </summary>
        [DataMember]
        public List<string> LocationIds { get; set; }
        [DataMember]
        public string MlaId { get; set; }
    }
}
