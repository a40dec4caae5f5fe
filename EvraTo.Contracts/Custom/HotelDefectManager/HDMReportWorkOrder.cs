/*
 * Full report of one hotel defect work order: job, component and system area, due scheduling and
 * rescheduling, ranks and departments, conditions before and after, counter readings, shore staff
 * effort and cost, approval and form requirements, and lists for ranks, symptoms, parts used and
 * related jobs. Many values travel as display text, an id and a short code, such as
 * ResponsibilityRank, ResponsibilityRankId and ResponsibilityRankShortCode. RelatedJobs holds
 * HDMRelatedJobDetail rows, and PartsUsed holds HotelDefectComponentSpares entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMReportWorkOrder
    {
        /// <summary>
        /// Each of the four lists is null when omitted, not empty.
        /// </summary>
        [DataMember]
        public List<HDMReportWorkOrderRank> WorkOrderRanks { get; set; }
        [DataMember]
        public string ApproverRank { get; set; }
        /// <summary>
        /// DueDate is non-nullable and reads DateTime.MinValue when absent, while OriginalDueDate
        /// further down is nullable.
        /// </summary>
        [DataMember]
        public DateTime DueDate { get; set; }
        /// <summary>
        /// A plain bool, unlike ApproverRequired, AttachmentRequired, HSEAssessmentRequired,
        /// ReportFormRequired and SparesRequired, which are bool? and can be null.
        /// </summary>
        [DataMember]
        public bool OfficeApprovalRequired { get; set; }
        [DataMember]
        public List<HDMReportWorkOrderSymptom> WorkOrderSymptoms { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DueDateIntervalType { get; set; }
        /// <summary>
        /// DueInterval is an int whose unit is given by DueDateIntervalType, with that type's id in
        /// DueDateIntervalTypeId further down.
        /// </summary>
        [DataMember]
        public int DueInterval { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public List<HotelDefectComponentSpares> PartsUsed { get; set; }
        [DataMember]
        public string ResponsibilityRankId { get; set; }
        [DataMember]
        public string CommentForReason { get; set; }
        [DataMember]
        public string JobGuidelineText { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        /// <summary>
        /// Conditions are sent as text here and as ids in AfterConditionId and BeforeConditionId.
        /// </summary>
        [DataMember]
        public string AfterCondition { get; set; }
        [DataMember]
        public string BeforeCondition { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public List<HDMRelatedJobDetail> RelatedJobs { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        [DataMember]
        public DateTime? ReportedOn { get; set; }
        [DataMember]
        public string ResponsibilityRank { get; set; }
        [DataMember]
        public string AfterConditionId { get; set; }
        [DataMember]
        public string BeforeConditionId { get; set; }
        [DataMember]
        public string HjbId { get; set; }
        [DataMember]
        public string HrwId { get; set; }
        [DataMember]
        public string IndicationTypeId { get; set; }
        [DataMember]
        public string JobIntervalId { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public string ReasonId { get; set; }
        [DataMember]
        public bool ReportFormDataMigrationRequired { get; set; }
        [DataMember]
        public bool? ReportFormRequired { get; set; }
        [DataMember]
        public string ResponsibleDepartment { get; set; }
        [DataMember]
        public int? RunningHoursReading { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselGuideline { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public bool? AttachmentRequired { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        /// <summary>
        /// IsCalenderBased is a plain bool, so a work order sent without it reads as false.
        /// </summary>
        [DataMember]
        public bool IsCalenderBased { get; set; }
        [DataMember]
        public bool? HSEAssessmentRequired { get; set; }
        [DataMember]
        public bool? ApproverRequired { get; set; }
        [DataMember]
        public string ResponsibilityRankShortCode { get; set; }
        [DataMember]
        public string ResponsibleDepartmentShortCode { get; set; }
        [DataMember]
        public string ApproverRankShortCode { get; set; }
        /// <summary>
        /// Shore staff effort is an int? of hours and a decimal? cost, with the cost's currency as
        /// a separate string in Currency.
        /// </summary>
        [DataMember]
        public int? ShoreStaffManHours { get; set; }
        [DataMember]
        public decimal? ShoreStaffCost { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// Each counter flag has a nullable reading: RunningHoursReading above,
        /// CounterRevolutionsReading and CounterEventsReading below; the contract does not link a
        /// flag to its reading, so a reading can be null even when its flag is true.
        /// </summary>
        [DataMember]
        public bool HasRunningHoursCounter { get; set; }
        [DataMember]
        public bool HasRevolutionCounter { get; set; }
        [DataMember]
        public bool HasEventCounter { get; set; }
        [DataMember]
        public int? CounterRevolutionsReading { get; set; }
        [DataMember]
        public int? CounterEventsReading { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public string ResponsibleDepartmentId { get; set; }
        [DataMember]
        public string ApproverRankId { get; set; }
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public string ParentJobName { get; set; }
        [DataMember]
        public bool? SparesRequired { get; set; }
        /// <summary>
        /// HasRescheduled is a plain bool while RescheduleCount is int?, so a true flag may arrive
        /// with a null count.
        /// </summary>
        [DataMember]
        public bool HasRescheduled { get; set; }
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public int? LeftHours { get; set; }
    }
}
