/*
 * Serializable escalation record. It holds identifiers for the escalation, vessel and change, the
 * status and role, the user escalated to with names, the reason and the approve/reject comment, a
 * deletion flag, who escalated and when, and the escalated tasks and risk assessments as lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMOCTaskEscalation
    {
        [DataMember]
        public DateTime? EscalationApprovedOn { get; set; }
        [DataMember]
        public string MedId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string MoaIdStatus { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string EscalateTo { get; set; }
        [DataMember]
        public string EscalateReason { get; set; }
        [DataMember]
        public string EscalateApproveRejectComment { get; set; }
        [DataMember]
        public bool Med_Deleted { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string EscalateToName { get; set; }
        [DataMember]
        public string EscalatedBy { get; set; }
        /// <summary>
        /// Non-nullable while EscalationApprovedOn is nullable, so an unset escalation date reads
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime EscalatedDate { get; set; }
        [DataMember]
        public string EscalationTypeId { get; set; }
        /// <summary>
        /// Both lists are null until assigned. The tasks reuse OfficeMOCTaskBreakDownDetail, so
        /// each one may bring its own tree of child tasks.
        /// </summary>
        [DataMember]
        public List<OfficeMOCTaskBreakDownDetail> EscalateTaskList { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCRiskAssessmentDetail> EscalateRiskAssessmentList { get; set; }
    }
}
