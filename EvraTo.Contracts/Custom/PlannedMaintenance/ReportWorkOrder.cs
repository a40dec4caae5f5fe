/*
 * Serializable aggregate for reporting work done on a work order. It carries scheduling data, job
 * and component descriptions, responsibility and approval, and conditions before and after. It
 * also holds counter readings, parts used, risks, notes, symptoms and CBM values, plus lists of
 * related, associated and triggered jobs, nesting many other contract types. Only DataMember
 * properties are serialized. With no Order set, data-contract serializers write them
 * alphabetically, so moving a property in the source leaves the output unchanged but renaming one
 * does not.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReportWorkOrder
    {
        [DataMember]
        public string ApproverRank { get; set; }
        [DataMember]
        public bool OfficeApprovalRequired { get; set; }
        /// <summary>
        /// DueDate and WorkDoneDate are non-nullable, so a missing value arrives as
        /// DateTime.MinValue, not null; check for that before date arithmetic. DueInterval likewise
        /// reads 0 when absent.
        /// </summary>
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public int DueInterval { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// The due interval type travels as text here; its id form is the separate
        /// DueDateIntervalTypeId member further down.
        /// </summary>
        [DataMember]
        public string DueDateIntervalType { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public List<WorkOrderRank> WorkOrderRanks { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public DateTime WorkDoneDate { get; set; }
        [DataMember]
        public string CommentForReason { get; set; }
        [DataMember]
        public string Remark { get; set; }
        /// <summary>
        /// Responsibility rank, responsible department and approver rank each come as text, id and
        /// short code in separate properties, and nothing here derives one from another.
        /// </summary>
        [DataMember]
        public string ResponsibilityRank { get; set; }
        [DataMember]
        public string ResponsibleDepartment { get; set; }
        [DataMember]
        public List<SearchPartResponse> PartsUsed { get; set; }
        /// <summary>
        /// Before and after conditions each have an id member and a text member, set independently
        /// of each other.
        /// </summary>
        [DataMember]
        public string AfterConditionId { get; set; }
        [DataMember]
        public string BeforeConditionId { get; set; }
        [DataMember]
        public string ReasonId { get; set; }
        [DataMember]
        public string AfterCondition { get; set; }
        [DataMember]
        public string BeforeCondition { get; set; }
        /// <summary>
        /// CounterReading, CounterRevolutionsReading, CounterEventsReading and the three
        /// MeterReading members are nullable, so unset counters stay null rather than 0.
        /// </summary>
        [DataMember]
        public int? CounterReading { get; set; }
        /// <summary>
        /// TaskIntervalValue is referenced by its full namespace from
        /// EvraTo.Framework.Common.Model.Marine.PMSWorkBasket; its shape is defined there.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue> JobIntervalValues { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        [DataMember]
        public DateTime? ReportedOn { get; set; }
        [DataMember]
        public string Symptom { get; set; }
        [DataMember]
        public string SymptomId { get; set; }
        [DataMember]
        public string JobGuidelineText { get; set; }
        [DataMember]
        public List<ScheduleTaskHSERisk> Risks { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        [DataMember]
        public string EfhId { get; set; }
        [DataMember]
        public string EtpId { get; set; }
        /// <summary>
        /// These four non-nullable flags read false when absent, which cannot be told apart from an
        /// explicit false; contrast the bool? members further down.
        /// </summary>
        [DataMember]
        public bool HasEventCounter { get; set; }
        [DataMember]
        public bool HasRevolutionCounter { get; set; }
        [DataMember]
        public bool HasRunningHoursCounter { get; set; }
        [DataMember]
        public bool IsCalenderBased { get; set; }
        [DataMember]
        public string JobIntervalId { get; set; }
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public string MeterMode { get; set; }
        [DataMember]
        public List<RoundsJobParameter> Parameters { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string ReportEformName { get; set; }
        /// <summary>
        /// ShipsWorkOrder carries full UnplannedWorkOrderDetail items, while ShipsWorkOrderId
        /// further down carries only string ids. The two lists are independent members.
        /// </summary>
        [DataMember]
        public List<UnplannedWorkOrderDetail> ShipsWorkOrder { get; set; }
        [DataMember]
        public List<ScheduleTaskSupportingNotes> SupportingNotes { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public List<WorkOrderSymptomDetail> WorkOrderSymptoms { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        /// <summary>
        /// The bool? flags from here on have three states: true, false and null for not supplied.
        /// Any caller needing a yes or no must choose a default for null.
        /// </summary>
        [DataMember]
        public bool? SparesRequired { get; set; }
        [DataMember]
        public bool? AttachmentRequired { get; set; }
        [DataMember]
        public string VesselJobDescription { get; set; }
        [DataMember]
        public string ResponsibilityRankId { get; set; }
        [DataMember]
        public bool? HSEAssessmentRequired { get; set; }
        [DataMember]
        public bool? ReportFormRequired { get; set; }
        [DataMember]
        public bool? IsShoreStaffInvolved { get; set; }
        [DataMember]
        public bool? ApproverRequired { get; set; }
        [DataMember]
        public string ResponsibilityRankShortCode { get; set; }
        [DataMember]
        public string ResponsibleDepartmentShortCode { get; set; }
        [DataMember]
        public string ApproverRankShortCode { get; set; }
        [DataMember]
        public int? ShoreStaffManHours { get; set; }
        /// <summary>
        /// ShoreStaffCost is a nullable decimal with no currency of its own, which Currency holds
        /// separately as a string. ShoreStaffManHours is a nullable whole number.
        /// </summary>
        [DataMember]
        public decimal? ShoreStaffCost { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public int? CounterRevolutionsReading { get; set; }
        [DataMember]
        public int? CounterEventsReading { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string CBMComments { get; set; }
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public string CbmSamplingPoint { get; set; }
        [DataMember]
        public string CbmSamplingMethod { get; set; }
        /// <summary>
        /// Frequency is a nullable decimal here, whereas ReportWorkdoneDetailList.Frequency is
        /// int?, so copying between them needs a conversion that drops any fraction.
        /// </summary>
        [DataMember]
        public decimal? Frequency { get; set; }
        [DataMember]
        public string TcmId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string MlaSourceId { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public string ResponsibleDepartmentId { get; set; }
        [DataMember]
        public string ApproverRankId { get; set; }
        [DataMember]
        public string IndicationTypeId { get; set; }
        [DataMember]
        public string ParentJobName { get; set; }
        [DataMember]
        public string JsaJobId { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string RoundJobComponentTitle { get; set; }
        [DataMember]
        public string ReschedulePorRequestId { get; set; }
        [DataMember]
        public string ReschedulePorId { get; set; }
        /// <summary>
        /// Both range-start members are nullable; null means no range start was sent.
        /// </summary>
        [DataMember]
        public int? FromRangeIntervalValue { get; set; }
        [DataMember]
        public DateTime? FromDueDate { get; set; }
        [DataMember]
        public string TtcId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public string CbmTaskType { get; set; }
        [DataMember]
        public int? RunningHoursMeterReading { get; set; }
        [DataMember]
        public int? RevolutionsMeterReading { get; set; }
        [DataMember]
        public int? EventsMeterReading { get; set; }
        [DataMember]
        public string MlaIdMeterMode { get; set; }
        [DataMember]
        public string WorkOrderTypeId { get; set; }
        [DataMember]
        public string WorkOrderType { get; set; }
        [DataMember]
        public string JobSurveyCode { get; set; }
        [DataMember]
        public DateTime? ReportReceivedDate { get; set; }
        [DataMember]
        public string OilCondition { get; set; }
        [DataMember]
        public string OilConditionColor { get; set; }
        [DataMember]
        public bool? IsComponentActiveWhileRWD { get; set; }
        /// <summary>
        /// The maximum risk factor is split into an id, a nullable integer value and a description.
        /// </summary>
        [DataMember]
        public string MaxRiskFactorRatId { get; set; }
        [DataMember]
        public int? MaxRiskFactor { get; set; }
        [DataMember]
        public string MaxRiskFactorDesc { get; set; }
        [DataMember]
        public bool? ToolsAndJigsRequired { get; set; }
        [DataMember]
        public bool? CertificationAndTrainingRequired { get; set; }
        [DataMember]
        public string ParentWorkOrderHistoryId { get; set; }
        /// <summary>
        /// The acknowledgement date is nullable while IsHseAndSafetyPrecautionsAcknowledged is a
        /// plain bool, so the two are set independently and can disagree.
        /// </summary>
        [DataMember]
        public DateTime? HseAndSafetyPrecautionsAcknowledgeDate { get; set; }
        [DataMember]
        public string LinkedMocId { get; set; }
        [DataMember]
        public string ParentReportEformEtpId { get; set; }
        [DataMember]
        public bool? ReportEformInDraft { get; set; }
        [DataMember]
        public string ReportEformStatusId { get; set; }
        [DataMember]
        public string HistoryStatusId { get; set; }
        [DataMember]
        public string PMSLibraryJobId { get; set; }
        [DataMember]
        public bool? ServiceRequisitionRequired { get; set; }
        [DataMember]
        public int? ServiceRequisitionMappedCount { get; set; }
        /// <summary>
        /// This flag, PlannedDate and the flags that follow are non-nullable: PlannedDate reads
        /// DateTime.MinValue and each flag false when not sent.
        /// </summary>
        [DataMember]
        public bool ReportFormDataMigrationRequired { get; set; }
        [DataMember]
        public DateTime PlannedDate { get; set; }
        [DataMember]
        public bool HasRescheduled { get; set; }
        [DataMember]
        public bool HasAllocatedSpare { get; set; }
        [DataMember]
        public bool IsROBLessThanAllocatedQty { get; set; }
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsJsaPermitRequired { get; set; }
        [DataMember]
        public bool PJBEFomRequired { get; set; }
        [DataMember]
        public bool IsHseAndSafetyPrecautionsAcknowledged { get; set; }
        /// <summary>
        /// The trailing lists have no initializer, so each is null, not empty, when absent; check
        /// for null before iterating.
        /// </summary>
        [DataMember]
        public List<ComponentCounterDetail> ComponentCounterReadings { get; set; }
        [DataMember]
        public List<AssociatedJob> AssociatedJobs { get; set; }
        [DataMember]
        public List<WorkOrderHistoryCBMValue> WorkOrderHistoryCBMValues { get; set; }
        [DataMember]
        public List<string> ShipsWorkOrderId { get; set; }
        [DataMember]
        public List<JobsToTrigger> TriggeredJobs { get; set; }
        /// <summary>
        /// Typed as ReportRelatedJob, unlike ReportedWorkOrderDetail.RelatedJobs, which is a list
        /// of object.
        /// </summary>
        [DataMember]
        public List<ReportRelatedJob> RelatedJobs { get; set; }
        /// <summary>
        /// Non-nullable, so an absent value arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime RWDDueDate { get; set; }
        [DataMember]
        public string WorkPlanningId { get; set; }
    }
}
