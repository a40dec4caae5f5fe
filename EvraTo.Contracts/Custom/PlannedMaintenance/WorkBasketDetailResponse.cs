/*
 * Describes one row of a work basket listing: the work order and its job, component and system
 * area, due, rescheduled, range and completion dates, frequency and counter readings, status,
 * responsible rank and department, reschedule request data, spare allocation, risk and HSE
 * ratings, work planning, report e-form and service requisition details. Most values are nullable
 * so a row can leave out data that does not apply, and both lists start null until filled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkBasketDetailResponse
    {
        /// <summary>
        /// DueDate sits with OriginalDueDate, RescheduledDate, FromRangeDueDate and ToRangeDueDate
        /// as separate nullable dates; none is derived from another inside this class.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobName { get; set; }
        /// <summary>
        /// Frequency is a bare nullable number; FrequencyType, FrequencyTypeShortCode and
        /// FrequencyTypeId travel beside it as separate members, and FrequencyFromRangeValue is a
        /// second nullable number.
        /// </summary>
        [DataMember]
        public int? Frequency { get; set; }
        [DataMember]
        public string FrequencyTypeShortCode { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string FrequencyType { get; set; }
        /// <summary>
        /// Two reschedule counts exist, RescheduleCount and WorkOrderRescheduleCount, both nullable
        /// and set independently.
        /// </summary>
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string ResponsibleRankDescription { get; set; }
        [DataMember]
        public DateTime? RescheduledDate { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string WorkOrderIndicationTypeId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string ParentPtrId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string WorkOrderStatusDescription { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public DateTime? ToRangeDueDate { get; set; }
        /// <summary>
        /// JsaPermitRequired and JsaRequired are plain bools that read as false when not sent;
        /// MappedJsaId is a separate string.
        /// </summary>
        [DataMember]
        public bool JsaPermitRequired { get; set; }
        [DataMember]
        public bool JsaRequired { get; set; }
        [DataMember]
        public string MappedJsaId { get; set; }
        [DataMember]
        public string RescheduleType { get; set; }
        [DataMember]
        public int? EstimatedManHours { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        /// <summary>
        /// A list of dates rather than one value, starting null; nothing here limits how many
        /// entries it holds.
        /// </summary>
        [DataMember]
        public List<DateTime> NextDueDate { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public DateTime? FromRangeDueDate { get; set; }
        /// <summary>
        /// LeftHours, ActualRunTimeAverage and LastRunningHrsReading are nullable ints, so each can
        /// be left unset on its own.
        /// </summary>
        [DataMember]
        public int? LeftHours { get; set; }
        [DataMember]
        public int? ActualRunTimeAverage { get; set; }
        [DataMember]
        public int? FrequencyFromRangeValue { get; set; }
        [DataMember]
        public string FrequencyTypeId { get; set; }
        /// <summary>
        /// IsRobLessThanReq is nullable, while IsROBLessThanAllocatedQty and HasAllocatedSpare are
        /// plain bools that read as false when not sent.
        /// </summary>
        [DataMember]
        public bool? IsRobLessThanReq { get; set; }
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public DateTime? LastCounterReadingDate { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public string VesselDepartmentId { get; set; }
        [DataMember]
        public DateTime? WOCompleteDate { get; set; }
        [DataMember]
        public DateTime? WOHistoryCompleteDate { get; set; }
        /// <summary>
        /// Per-rank hour entries typed as WorkOrderRank; the list is null until assigned and is
        /// separate from the single EstimatedManHours value.
        /// </summary>
        [DataMember]
        public List<WorkOrderRank> WorkOrderRankHourDetails { get; set; }
        [DataMember]
        public int? WorkOrderRescheduleCount { get; set; }
        /// <summary>
        /// IsComponentCritical is a plain bool beside the nullable IsCritical, so the two can
        /// differ in whether a value is present.
        /// </summary>
        [DataMember]
        public bool IsComponentCritical { get; set; }
        [DataMember]
        public string PorRequestId { get; set; }
        [DataMember]
        public int? PlannedForCount { get; set; }
        [DataMember]
        public string RescheduleStatus { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string RescheduleRequestNumber { get; set; }
        /// <summary>
        /// A nullable decimal beside the RescheduleRequestNumber string; null is a possible value
        /// for any row.
        /// </summary>
        [DataMember]
        public decimal? RescheduleRequestSortIndex { get; set; }
        [DataMember]
        public string RequestNumber { get; set; }
        [DataMember]
        public bool HasAllocatedSpare { get; set; }
        [DataMember]
        public bool IsROBLessThanAllocatedQty { get; set; }
        [DataMember]
        public int? LastRunningHrsReading { get; set; }
        [DataMember]
        public DateTime? LastRunningHrsUpdateDate { get; set; }
        [DataMember]
        public string DwcId { get; set; }
        [DataMember]
        public string DalIdCocStatus { get; set; }
        [DataMember]
        public string CocStatusDescription { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        /// <summary>
        /// VoiRatingId, VoiRatingValue and VoiRatingColor travel as three members, the value a
        /// nullable int and the other two strings.
        /// </summary>
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public int? VoiRatingValue { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string MocId { get; set; }
        [DataMember]
        public string JobSurveyCode { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string ComponentAlternativeNumber { get; set; }
        /// <summary>
        /// HseMaxRisk and MaxRiskFactor are separate nullable ints, each with its own string
        /// companions, and neither is computed from the other here.
        /// </summary>
        [DataMember]
        public int? HseMaxRisk { get; set; }
        [DataMember]
        public string DalIdFlagStatus { get; set; }
        [DataMember]
        public string EquipmentCategoryName { get; set; }
        [DataMember]
        public int? AlternativeNoCount { get; set; }
        /// <summary>
        /// HSEAssessmentRequired is a plain bool that reads as false when absent, unlike the
        /// nullable ToolsRequired and CertificationAndTrainingRequired flags.
        /// </summary>
        [DataMember]
        public bool HSEAssessmentRequired { get; set; }
        [DataMember]
        public string MaxRiskFactorRatId { get; set; }
        [DataMember]
        public int? MaxRiskFactor { get; set; }
        [DataMember]
        public string MaxRiskFactorDesc { get; set; }
        [DataMember]
        public bool? IsOffHireAdded { get; set; }
        [DataMember]
        public bool? ToolsRequired { get; set; }
        [DataMember]
        public bool? CertificationAndTrainingRequired { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        /// <summary>
        /// ApplicableForControlOfWork is a plain bool, while the WorkPlanning members after it are
        /// strings and nullable values that may all be null for one row.
        /// </summary>
        [DataMember]
        public bool ApplicableForControlOfWork { get; set; }
        [DataMember]
        public string WorkPlanningId { get; set; }
        [DataMember]
        public string WorkPlanningJobNumber { get; set; }
        [DataMember]
        public string WorkPlanningStatusId { get; set; }
        [DataMember]
        public string WorkPlanningStatus { get; set; }
        [DataMember]
        public string WorkPlanningStatusColor { get; set; }
        [DataMember]
        public DateTime? WorkPlanningPlanDate { get; set; }
        [DataMember]
        public DateTime? WorkPlanningEstCompletionDate { get; set; }
        [DataMember]
        public string ComponentAlternativeNumberDescription { get; set; }
        [DataMember]
        public bool? WorkPlanningPreviouslyWorkStopped { get; set; }
        /// <summary>
        /// ReportEformRequired and ReportEformInDraft are nullable, and the template, status and
        /// history ids beside them are strings that may be null.
        /// </summary>
        [DataMember]
        public bool? ReportEformRequired { get; set; }
        [DataMember]
        public string ParentReportEformEtpId { get; set; }
        [DataMember]
        public string ReportEformTemplateName { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string WorkOrderHistoryEFhId { get; set; }
        [DataMember]
        public bool? ReportEformInDraft { get; set; }
        [DataMember]
        public string ReportEformStatusId { get; set; }
        [DataMember]
        public string ReportEformStatusName { get; set; }
        [DataMember]
        public int? LinkedHazoccCount { get; set; }
        /// <summary>
        /// ServiceRequisitionRequired is nullable and ServiceRequisitionMappedCount is a nullable
        /// int, alongside the nullable ServiceRequisitionRequired filter in
        /// WorkBasketDetailRequest.
        /// </summary>
        [DataMember]
        public bool? ServiceRequisitionRequired { get; set; }
        [DataMember]
        public int? ServiceRequisitionMappedCount { get; set; }
        [DataMember]
        public string PMSLibraryJobId { get; set; }
    }
}
