/*
 * Data contract for one allotment awaiting approval. It identifies the crew member by names, PCN
 * and rank, and holds the allottee and bank, the crew member's owner pool, employment type and
 * entity, and a lock flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMOPendingApprovalAllotmentResponse
    {
        [DataMember]
        public string AllotmentId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string AlloteeName { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public bool IsCrewLock { get; set; }
        [DataMember]
        public string CrwOwnerPool { get; set; }
        [DataMember]
        public string CrwEmploymentType { get; set; }
        [DataMember]
        public string CrwEmploymentEntity { get; set; }
    }
}
