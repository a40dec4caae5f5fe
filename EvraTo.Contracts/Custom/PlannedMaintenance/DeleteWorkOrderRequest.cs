/*
 * Carries a work order deletion request: PwoId, RequestId, vessel and source, StatusId and
 * TechStatusId, and three comment fields for requester, approver and technical approver. Every
 * member is a string, so any of them may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class DeleteWorkOrderRequest
    {
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string TechApproverComment { get; set; }
        [DataMember]
        public string TechStatusId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string RequestComment { get; set; }
        [DataMember]
        public string ApproverComment { get; set; }
        [DataMember]
        public string Source { get; set; }
    }
}
