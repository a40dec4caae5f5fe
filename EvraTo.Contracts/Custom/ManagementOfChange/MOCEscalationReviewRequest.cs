/*
 * Request naming a ModId, a RoleIdentifier and a VesselId for an escalation review; all three are
 * strings and none is checked here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCEscalationReviewRequest
    {
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
