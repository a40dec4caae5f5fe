/*
 * Carries the full detail of one work plan. It covers task text, dates, responsible and performing
 * crew with rank and department, status, risk, the JSA, permit, HSE and MOC flags, and
 * duty-officer and crew-meeting records. Nested lists hold attribute values, task breakdown,
 * checklist, related jobs and approvals, alongside the current user's detail. Several members
 * share names with UpdateWorkPlanningStatusRequest. The duty-officer flag, though, is
 * DutyOfficerInformed here and InformedDutyOfficer there, so copying by name misses it.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningDetailResponse
    {
        /// <summary>
        /// AttributeValues is a typed list while Attributes is a single string; the class does not
        /// keep the two in step.
        /// </summary>
        [DataMember]
        public List<WorkPlanningAttributeValueResponse> AttributeValues { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDate { get; set; }
        [DataMember]
        public DateTime? PlanDate { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwIdTp { get; set; }
        [DataMember]
        public string PerformingAuthorityForename { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkId { get; set; }
        [DataMember]
        public string PerformingAuthoritySurname { get; set; }
        [DataMember]
        public List<WorkPlanningTaskBreakdownResponse> TaskBreakdownList { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        /// <summary>
        /// Spelled SourceHistoryId here, while WorkPlannedDetailResponse uses SourceHistoryID, so
        /// the wire names differ in case.
        /// </summary>
        [DataMember]
        public string SourceHistoryId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string ResponsibleCrewId { get; set; }
        [DataMember]
        public string ResponsibleCrewIdTp { get; set; }
        [DataMember]
        public string ResponsibleCrewForename { get; set; }
        [DataMember]
        public string ResponsibleCrewMiddlename { get; set; }
        [DataMember]
        public string ResponsibleCrewSurname { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string SourceType { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// IsDeleted and the required and mapped flags are plain bools that read false when
        /// omitted, so false cannot tell not sent from not required.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsJsaMapped { get; set; }
        [DataMember]
        public bool IsPermitRequired { get; set; }
        [DataMember]
        public bool IsPermitMapped { get; set; }
        [DataMember]
        public bool IsHseRequired { get; set; }
        [DataMember]
        public bool IsHseMapped { get; set; }
        [DataMember]
        public bool IsMocRequired { get; set; }
        [DataMember]
        public bool IsMocMapped { get; set; }
        [DataMember]
        public string PerformingAuthorityMiddlename { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkShortCode { get; set; }
        [DataMember]
        public string PerformingAuthorityRank { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        /// <summary>
        /// MaxRiskFactor and RiskFactor are separate int? values; null means none was sent, not 0.
        /// </summary>
        [DataMember]
        public int? MaxRiskFactor { get; set; }
        [DataMember]
        public string JobNumber { get; set; }
        [DataMember]
        public bool IsDraftMode { get; set; }
        [DataMember]
        public DateTime? ActualStartDate { get; set; }
        [DataMember]
        public DateTime? ActualCompletionDate { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        [DataMember]
        public string RiskFactorName { get; set; }
        [DataMember]
        public string RiskFactorDetails { get; set; }
        [DataMember]
        public int? RiskFactor { get; set; }
        [DataMember]
        public string LinkedJsaId { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
        /// <summary>
        /// DutyOfficerInformed is a plain bool, so a record without it reads as not informed. The
        /// comment, user and role strings beside it are independent members.
        /// </summary>
        [DataMember]
        public bool DutyOfficerInformed { get; set; }
        [DataMember]
        public string DutyOfficerInformedComments { get; set; }
        [DataMember]
        public string DutyOfficerInformedByUser { get; set; }
        [DataMember]
        public string DutyOfficerInformedByUserRole { get; set; }
        [DataMember]
        public DateTime? CrewMeetingDate { get; set; }
        [DataMember]
        public string MlaIdCommunicationProtocol { get; set; }
        [DataMember]
        public string CommunicationProtocolDesc { get; set; }
        [DataMember]
        public DateTime? CrewAcknowledgedOn { get; set; }
        [DataMember]
        public string Attributes { get; set; }
        /// <summary>
        /// RequiredPermits is one string rather than a list, so whatever structure it has lives
        /// inside the text and is not defined by this class.
        /// </summary>
        [DataMember]
        public string RequiredPermits { get; set; }
        /// <summary>
        /// Checklist and RelatedJobs, like the other nested lists, stay null when omitted, so check
        /// before enumerating.
        /// </summary>
        [DataMember]
        public List<WorkPlanningChecklistResponse> Checklist { get; set; }
        [DataMember]
        public List<COWRelatedJobsDetailResponse> RelatedJobs { get; set; }
        /// <summary>
        /// A single nested instance, null when the sender does not include it.
        /// </summary>
        [DataMember]
        public WorkPlanningCurrentUserDetail WorkPlanningCurrentUserDetail { get; set; }
        /// <summary>
        /// Same list type as UpdateWorkPlanningStatusRequest.ApprovalDetails, so approval entries
        /// read here can be placed in an update without conversion.
        /// </summary>
        [DataMember]
        public List<WorkPlanningApprovalDetailResponse> ApprovalDetails { get; set; }
    }
}
