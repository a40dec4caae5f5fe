/*
 * Describes one task in a breakdown and, through ChildDetail, its sub-tasks, so a whole breakdown
 * travels as a tree of this type. Each node carries scheduling dates, ordering fields, assigned
 * crew, rank, role and department, permits and e-permits, a document checklist, linked work
 * orders, JSAs, requisitions and defects, action counts, status, and escalation review data.
 * ManagementOfChangeDetail.TaskBreakdownList holds the top level, and
 * MOCTaskEscalation.EscalateTaskList holds escalated tasks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCTaskBreakDownDetail
    {
        /// <summary>
        /// Recursive: each child is another MOCTaskBreakDownDetail with its own ChildDetail. The
        /// contract does not set IsReference, so a node reachable twice is written twice, and a
        /// cycle makes DataContractSerializer throw.
        /// </summary>
        [DataMember]
        public List<MOCTaskBreakDownDetail> ChildDetail { get; set; }
        /// <summary>
        /// Several date members have overlapping names (StartDateTime, EstimateStartDate,
        /// EstimatedStartDate, EstCompletionDateTime, EstimatedCompleteDate, EstimatedEndDate).
        /// Each is a separate nullable member, and none is computed from another here.
        /// </summary>
        [DataMember]
        public DateTime? EstCompletionDateTime { get; set; }
        [DataMember]
        public string MtdId { get; set; }
        [DataMember]
        public DateTime? StartDateTime { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        /// <summary>
        /// A string, so ordering on it is lexical: "10" sorts before "9" unless the value is parsed
        /// first. SequenceNumber behaves the same way.
        /// </summary>
        [DataMember]
        public string TaskSequenceNumber { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// CrewForeName, CrewFirstName and Forename are separate members, as are CrewLastName,
        /// CrewSurname and Surname; nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string Forename { get; set; }
        [DataMember]
        public string ModId { get; set; }
        /// <summary>
        /// A parent link by MtdId, held apart from the ChildDetail nesting; the two are set
        /// independently, and nothing here checks that they agree.
        /// </summary>
        [DataMember]
        public string MtdIdParent { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public Guid? RowIdentifier { get; set; }
        [DataMember]
        public string StaffType { get; set; }
        [DataMember]
        public string StaffTypeId { get; set; }
        [DataMember]
        public string Surname { get; set; }
        /// <summary>
        /// A nullable decimal, so fractional positions such as 1.5 are exact; OrderSequence is a
        /// second, independent decimal? member.
        /// </summary>
        [DataMember]
        public decimal? TaskOrderSequence { get; set; }
        /// <summary>
        /// Each permit carries its own MtdId, and nothing here checks that it matches this task's
        /// MtdId.
        /// </summary>
        [DataMember]
        public List<MOCTaskPermit> TaskPermits { get; set; }
        /// <summary>
        /// TempCrewId and CrewTempId are distinct members.
        /// </summary>
        [DataMember]
        public string TempCrewId { get; set; }
        [DataMember]
        public string ThirdPartyRankDescription { get; set; }
        [DataMember]
        public string VrtDescription { get; set; }
        [DataMember]
        public string VrtId { get; set; }
        [DataMember]
        public List<MocTaskDocumentChecklist> TaskDocumentChecklist { get; set; }
        /// <summary>
        /// Nullable, so null, true and false are three distinct states once serialized.
        /// </summary>
        [DataMember]
        public bool? IsEscalationTaskApproved { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string DepName { get; set; }
        /// <summary>
        /// The expired-permit and availability flags are plain bools and read false when unset.
        /// </summary>
        [DataMember]
        public bool IsTaskWithExpiredPermit { get; set; }
        [DataMember]
        public bool IsTaskWithExpiredEPermit { get; set; }
        [DataMember]
        public bool EPermitsAvailable { get; set; }
        [DataMember]
        public string SequenceNumber { get; set; }
        [DataMember]
        public DateTime? EstimateStartDate { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        [DataMember]
        public decimal? OrderSequence { get; set; }
        [DataMember]
        public string StepDescription { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// A single MOCTaskBreakDownCommentHistory, not a list, and null unless assigned.
        /// </summary>
        [DataMember]
        public MOCTaskBreakDownCommentHistory CommentDetail { get; set; }
        /// <summary>
        /// Two independent ints. For example, 3 cleared out of 5 gives ClearedActionsCount 3 and
        /// ActionsCount 5, and nothing here stops the first from exceeding the second.
        /// </summary>
        [DataMember]
        public int ClearedActionsCount { get; set; }
        [DataMember]
        public int ActionsCount { get; set; }
        [DataMember]
        public string UserIdResponsibility { get; set; }
        [DataMember]
        public bool PermitsAvailable { get; set; }
        /// <summary>
        /// The Linked flags are plain bools, independent of the counts that
        /// ManagementOfChangeDetail carries for the same kinds of link.
        /// </summary>
        [DataMember]
        public bool LinkedWorkOrder { get; set; }
        [DataMember]
        public bool LinkedJSA { get; set; }
        [DataMember]
        public bool LinkedRequisition { get; set; }
        [DataMember]
        public bool LinkedDefect { get; set; }
        [DataMember]
        public bool ActionsAvailable { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public DateTime? CompletedOn { get; set; }
        [DataMember]
        public string CompletionDescription { get; set; }
        [DataMember]
        public string CompletedBy { get; set; }
        [DataMember]
        public string EtdId { get; set; }
        [DataMember]
        public string EscalationReviewRemark { get; set; }
        [DataMember]
        public string EscalationTaskStatusId { get; set; }
        [DataMember]
        public string EscalationTaskStatus { get; set; }
        [DataMember]
        public string MedId { get; set; }
        /// <summary>
        /// Typed from EvraTo.Framework.Common.Model.Marine, so that type must itself be
        /// serializable by the data contract serializer for this member to be serialized.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail> TaskLinkingDetails { get; set; }
        [DataMember]
        public DateTime? EstimatedCompleteDate { get; set; }
        [DataMember]
        public DateTime? ActualCompleteDate { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        /// <summary>
        /// DefectNumber, RequisitionCount and RescheduleCount are nullable ints, so null differs
        /// from 0.
        /// </summary>
        [DataMember]
        public int? DefectNumber { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public int? RequisitionCount { get; set; }
        [DataMember]
        public string SiteTypeDescription { get; set; }
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string CrewTempId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public int? RefNumber { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobDetail { get; set; }
        [DataMember]
        public DateTime? EstimatedEndDate { get; set; }
        [DataMember]
        public DateTime? EstimatedStartDate { get; set; }
        /// <summary>
        /// JsaPermitList and LinkedEPermits use types from the JobSafetyAnalysis contracts and the
        /// VesselEPermit model, alongside TaskPermits above.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail> JsaPermitList { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.VesselEPermit.LinkedEPermitDetailResponse> LinkedEPermits { get; set; }
    }
}
