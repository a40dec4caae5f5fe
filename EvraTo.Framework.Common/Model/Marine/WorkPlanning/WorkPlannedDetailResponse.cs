/*
 * Holds one planned-work record as a wide, flat DataContract. It covers the job and its parent
 * PpwId, the source work order and its status, and responsible and performing crew with rank and
 * department. It also has plan, due, start and completion dates, risk data, link and attachment
 * counts, and the JSA, permit, HSE and MOC flags. Nested lists bring linked e-permits and
 * approvals still awaiting authority. With no Order set on any DataMember, the serializer writes
 * members in alphabetical order under their exact property names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlannedDetailResponse
    {
        [DataMember]
        public string PpwId { get; set; }
        /// <summary>
        /// ParentPpwId links this record to another PpwId; IsParentNotInList is a separate nullable
        /// flag and is not derived from it in this class.
        /// </summary>
        [DataMember]
        public string ParentPpwId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        [DataMember]
        public string ResponsibleCrewSurname { get; set; }
        [DataMember]
        public string PerformingAuthoritySurname { get; set; }
        [DataMember]
        public DateTime? PlanDate { get; set; }
        [DataMember]
        public string ResponsibleCrewForename { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public bool IsHseMapped { get; set; }
        [DataMember]
        public bool IsHseRequired { get; set; }
        /// <summary>
        /// Three-state: null when not sent, unlike the plain bool flags around it, which fall back
        /// to false.
        /// </summary>
        [DataMember]
        public bool? IsJobCritical { get; set; }
        [DataMember]
        public bool IsJsaMapped { get; set; }
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsMocMapped { get; set; }
        [DataMember]
        public bool IsMocRequired { get; set; }
        [DataMember]
        public bool IsPermitMapped { get; set; }
        [DataMember]
        public bool IsPermitRequired { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        /// <summary>
        /// The performing authority is spread over CrwId, CrwIdTp, RnkId, rank text and name parts;
        /// nothing in the class keeps them consistent, so change them together.
        /// </summary>
        [DataMember]
        public string PerformingAuthorityCrwId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwIdTp { get; set; }
        [DataMember]
        public string PerformingAuthorityForename { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ResponsibleCrewMiddlename { get; set; }
        [DataMember]
        public string RiskFactorReason { get; set; }
        /// <summary>
        /// SafetyPrecautionsCount, InstructionNotUnderstoodCount, MeetingNotAttendedCount and
        /// NotSatisfiedWithPrecautionCount are int?, so null means not supplied rather than a count
        /// of 0.
        /// </summary>
        [DataMember]
        public int? SafetyPrecautionsCount { get; set; }
        [DataMember]
        public string SourceType { get; set; }
        [DataMember]
        public string WorkOrderIndicationTypeId { get; set; }
        /// <summary>
        /// WorkOrderJsaPermitRequired is a plain bool while WorkOrderJsaRequired is bool?, so only
        /// the latter can carry a third, unknown state.
        /// </summary>
        [DataMember]
        public bool WorkOrderJsaPermitRequired { get; set; }
        [DataMember]
        public bool? WorkOrderJsaRequired { get; set; }
        [DataMember]
        public string WorkOrderMappedJsaId { get; set; }
        /// <summary>
        /// Risk travels in several shapes here. WorkOrderMaxRiskFactor and HseMaxRiskFactor are
        /// int?, each with its own description and RatId strings, while RiskFactor is a string.
        /// </summary>
        [DataMember]
        public int? WorkOrderMaxRiskFactor { get; set; }
        [DataMember]
        public string WorkOrderMaxRiskFactorDesc { get; set; }
        [DataMember]
        public string WorkOrderMaxRiskFactorRatId { get; set; }
        [DataMember]
        public string WorkOrderResponsibleRankDescription { get; set; }
        [DataMember]
        public string WorkOrderResponsibleRankId { get; set; }
        [DataMember]
        public string WorkOrderResponsibleRankShortCode { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public DateTime? ActualCompletionDate { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDate { get; set; }
        [DataMember]
        public int? InstructionNotUnderstoodCount { get; set; }
        [DataMember]
        public bool IsJsaApproved { get; set; }
        [DataMember]
        public bool IsMocApproved { get; set; }
        [DataMember]
        public string JobNumber { get; set; }
        [DataMember]
        public string KanbanStatusId { get; set; }
        [DataMember]
        public int? MeetingNotAttendedCount { get; set; }
        [DataMember]
        public int? NotSatisfiedWithPrecautionCount { get; set; }
        [DataMember]
        public string ResponsibleCrewId { get; set; }
        [DataMember]
        public string ResponsibleCrewIdTp { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        /// <summary>
        /// The wire name keeps this exact casing, SourceHistoryID, while WorkPlanningDetailResponse
        /// uses SourceHistoryId. Name-based mapping between the two must allow for the difference.
        /// </summary>
        [DataMember]
        public string SourceHistoryID { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        [DataMember]
        public string PerformingAuthorityMiddlename { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkShortCode { get; set; }
        [DataMember]
        public string PerformingAuthorityRank { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
        /// <summary>
        /// LinksCount is a plain int, so an omitted value arrives as 0, whereas
        /// LinkedAttachmentCount and RelatedJobsCount are int? and arrive as null.
        /// </summary>
        [DataMember]
        public int LinksCount { get; set; }
        [DataMember]
        public string LinkedJsaStatusId { get; set; }
        [DataMember]
        public string LinkedJsaStatusName { get; set; }
        [DataMember]
        public string ActionDescription { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public DateTime? ActualStartDate { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string WorkOrderStatus { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public bool? IsOffHireLinked { get; set; }
        [DataMember]
        public string WorkOrderRescheduleStatus { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string PorRequestId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        /// <summary>
        /// Plain bool; a sender that omits it produces false.
        /// </summary>
        [DataMember]
        public bool HasSimOps { get; set; }
        [DataMember]
        public DateTime? CrewSignOffDate { get; set; }
        /// <summary>
        /// Non-nullable int inside the record itself, so an omitted total reads as 0.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        /// <summary>
        /// String here, whereas SimultaneousJobDetailResponse and WorkPlanningDetailResponse carry
        /// RiskFactor as int?, so copying between them needs an explicit conversion.
        /// </summary>
        [DataMember]
        public string RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string RiskFactorDetails { get; set; }
        [DataMember]
        public bool HasAllocatedSpares { get; set; }
        /// <summary>
        /// The casing differs between IsROBLessThanAllocatedQty and IsRobLessThanReq, and both
        /// names go on the wire exactly as written.
        /// </summary>
        [DataMember]
        public bool IsROBLessThanAllocatedQty { get; set; }
        [DataMember]
        public bool IsRobLessThanReq { get; set; }
        /// <summary>
        /// WorkOrderHseMaxRisk and HseMaxRiskFactor are separate int? members; the class does not
        /// derive one from the other.
        /// </summary>
        [DataMember]
        public int? WorkOrderHseMaxRisk { get; set; }
        [DataMember]
        public bool WorkOrderHSEAssessmentRequired { get; set; }
        [DataMember]
        public bool ToolsRequired { get; set; }
        [DataMember]
        public bool CertificationAndTrainingRequired { get; set; }
        [DataMember]
        public string RescheduleType { get; set; }
        [DataMember]
        public string HseMaxRiskFactorRatId { get; set; }
        [DataMember]
        public int? HseMaxRiskFactor { get; set; }
        [DataMember]
        public string HseMaxRiskFactorDesc { get; set; }
        [DataMember]
        public bool IsPendingToInformDutyOfficer { get; set; }
        [DataMember]
        public string LinkedJsaNumber { get; set; }
        [DataMember]
        public string ClosedByUser { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public int? LinkedAttachmentCount { get; set; }
        [DataMember]
        public bool IsReopened { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// IsParentNotInList, IsPreviouslyWorkStopped and IsOffHireLinked are bool?, so a consumer
        /// must treat null as a third value rather than as false.
        /// </summary>
        [DataMember]
        public bool? IsParentNotInList { get; set; }
        [DataMember]
        public int? RelatedJobsCount { get; set; }
        [DataMember]
        public bool? IsPreviouslyWorkStopped { get; set; }
        /// <summary>
        /// Both nested lists are null, not empty, when omitted. AwaitingAuthorityApprovalDetails
        /// reuses WorkPlanningApprovalDetailResponse, the same element type as the approval lists
        /// in the request and detail classes.
        /// </summary>
        [DataMember]
        public List<LinkedWorkPlanningEPermitResponse> LinkedEPermitDetails { get; set; }
        [DataMember]
        public List<WorkPlanningApprovalDetailResponse> AwaitingAuthorityApprovalDetails { get; set; }
    }
}
