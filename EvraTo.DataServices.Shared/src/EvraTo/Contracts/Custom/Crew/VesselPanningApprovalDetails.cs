/*
 * One approval record for a planning pool vessel: team and type ids, the record's own id, and a
 * cancelled flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class VesselPanningApprovalDetails
    {
        [DataMember]
        public string ApprovalTeamId { get; set; }
        [DataMember]
        public string ApprovalTypeId { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string PlanningPoolVesselApprovalsId { get; set; }
    }
}
