/*
 * Describes one approver or stakeholder entry: who it is (name, crew name, company, position,
 * office, role, IdentityNo), their comments and status, and the MoaId, MsaId, SsmId, ReferenceId
 * and VesselId keys that place it. Both timestamps are nullable, so either can be null.
 * ManagementOfChangeDetail holds a list of these in ApproverStakeholderDetail.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCApproverStakeholderDetail
    {
        [DataMember]
        public DateTime? AddedOn { get; set; }
        /// <summary>
        /// A plain int, so it reads 0 both when there are no attachments and when the sender never
        /// set it.
        /// </summary>
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string CrewCompany { get; set; }
        [DataMember]
        public string CrewName { get; set; }
        [DataMember]
        public string CrewPosition { get; set; }
        [DataMember]
        public string IdentityNo { get; set; }
        /// <summary>
        /// Defaults to false, so an entry reads as not deleted unless the flag is set explicitly.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MoaId { get; set; }
        [DataMember]
        public string MoaIdStatus { get; set; }
        [DataMember]
        public string MsaId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Office { get; set; }
        [DataMember]
        public string ReferenceId { get; set; }
        [DataMember]
        public DateTime? ReviewedOn { get; set; }
        [DataMember]
        public string Role { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string TextValue { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
