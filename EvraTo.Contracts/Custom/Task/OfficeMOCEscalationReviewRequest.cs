/*
 * Sends three string keys for an escalation review. ModId and VesselId match the members of the
 * same names in OfficeMOCLandingDetailResponse.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Task
{
    [DataContract]
    public class OfficeMOCEscalationReviewRequest
    {
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
