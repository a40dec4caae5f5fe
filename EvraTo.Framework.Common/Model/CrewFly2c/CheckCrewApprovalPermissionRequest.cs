/*
 * Request naming a CrewServiceIds list plus a single RankId and VesselId. The list arrives null,
 * not empty, when the member is absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewFly2c
{
    [DataContract]
    public class CheckCrewApprovalPermissionRequest
    {
        [DataMember]
        public List<string> CrewServiceIds { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
