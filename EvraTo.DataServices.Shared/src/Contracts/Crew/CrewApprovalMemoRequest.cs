/*
 * Serializable request holding three string identifiers, for a crew member, a planning status and
 * a service, none of them marked required.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CrewApprovalMemoRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
    }
}
