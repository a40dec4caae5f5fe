/*
 * Describes one approver entry on a work plan: the authority name, the approving crew member and
 * user with rank and role, MlaId values for authority status and permit authority, remarks and a
 * deletion flag. UpdateWorkPlanningStatusRequest, WorkPlanningDetailResponse and
 * WorkPlannedDetailResponse all hold lists of it, so a member change here alters all three
 * contracts.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningApprovalDetailResponse
    {
        [DataMember]
        public string AuthorityName { get; set; }
        [DataMember]
        public string ApproverCrwId { get; set; }
        [DataMember]
        public string ApproverCrwIdTemp { get; set; }
        [DataMember]
        public string ApproverCrwRnkId { get; set; }
        [DataMember]
        public string ApproverUsrId { get; set; }
        [DataMember]
        public string ApproverUsrRoleId { get; set; }
        [DataMember]
        public string MlaIdAuthorityStatus { get; set; }
        [DataMember]
        public string MlaIdPermitAuthority { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PpdId { get; set; }
        /// <summary>
        /// Plain bool, so an entry sent without it reads as not deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ApproverCrwForename { get; set; }
        [DataMember]
        public string ApproverCrwMiddlename { get; set; }
        [DataMember]
        public string ApproverCrwSurname { get; set; }
        [DataMember]
        public string ApproverRnkShortCode { get; set; }
        [DataMember]
        public string ApproverRank { get; set; }
        [DataMember]
        public string ApproverUserName { get; set; }
        [DataMember]
        public string ApproverUsrRole { get; set; }
    }
}
