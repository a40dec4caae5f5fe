/*
 * Collects one scheduled maintenance task on a component into a single object. It covers interval
 * and tolerance settings, responsible and approver ranks, last counter values, the CBM lists,
 * spares, certificates, JSA flags, work order and reschedule status, and nested job description
 * and extra info. Most lookups appear as id, name and sometimes short code side by side, so a
 * reader needs no second lookup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentScheduleTask
    {
        /// <summary>
        /// This date is non-nullable and falls back to DateTime.MinValue when unset. NextDueDate
        /// and FromRangeDueDate further down are nullable and become null instead.
        /// </summary>
        [DataMember]
        public DateTime LastCompleteDate { get; set; }
        /// <summary>
        /// List members like this one have no initializer, so they stay null until assigned and
        /// need a null check before iteration.
        /// </summary>
        [DataMember]
        public List<TaskIntervalValue> TaskIntervalValue { get; set; }
        [DataMember]
        public List<TaskMappedRanks> TaskMappedRanks { get; set; }
        /// <summary>
        /// Job interval type, responsible department, approver rank, responsible rank and staff
        /// type each come as a name plus an id, and the two ranks also carry a short code. Code
        /// that changes one part should keep the others consistent.
        /// </summary>
        [DataMember]
        public string JobIntervalType { get; set; }
        [DataMember]
        public string ResponsibleDepartment { get; set; }
        [DataMember]
        public List<TaskSparePart> TaskSparePart { get; set; }
        [DataMember]
        public List<RoundsJobParameter> RoundJobParameters { get; set; }
        [DataMember]
        public List<CertificateMappingDetail> CertificateMappingDetail { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string MlaIndicationTypeId { get; set; }
        [DataMember]
        public string ApproverRank { get; set; }
        [DataMember]
        public string ApproverRankId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        /// <summary>
        /// This flag is nullable, unlike plain flags such as IsJobApproved, so it can stay unset
        /// instead of defaulting to false.
        /// </summary>
        [DataMember]
        public bool? RequiredHODApproval { get; set; }
        [DataMember]
        public string ResponsibleDepartmentId { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        [DataMember]
        public string ApproverRankShortCode { get; set; }
        /// <summary>
        /// The three CBM-named lists are separate collections. Nothing in this contract links an
        /// entry in one list to an entry in another.
        /// </summary>
        [DataMember]
        public List<CBMConditionalTriggerJob> CBMConditionalTriggerJob { get; set; }
        [DataMember]
        public List<CBMTaskCondition> CBMTaskConditions { get; set; }
        [DataMember]
        public List<CBMTaskParameterValue> CBMTaskParameterValue { get; set; }
        [DataMember]
        public bool CertificationAndTrainingRequired { get; set; }
        [DataMember]
        public string Documents { get; set; }
        /// <summary>
        /// ExtraInfo and JobDescription are nested objects, not flat fields, and they are null when
        /// not set.
        /// </summary>
        [DataMember]
        public ScheduleTaskExtraInfo ExtraInfo { get; set; }
        [DataMember]
        public bool IsCompletedOnce { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        /// <summary>
        /// IsDeleted is a plain bool here but nullable in ComponentRunTimeDetail and
        /// ComponentSearchResponse, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public JobDescription JobDescription { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobScheduleId { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        /// <summary>
        /// LastEvent, LastRevolution and LastRunningHours each hold one counter kind. Each is
        /// nullable, so a missing value is null rather than zero.
        /// </summary>
        [DataMember]
        public int? LastEvent { get; set; }
        [DataMember]
        public int? LastRevolution { get; set; }
        [DataMember]
        public int? LastRunningHours { get; set; }
        [DataMember]
        public string NextDueDateIntervalType { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PjcId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PttId { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string StaffType { get; set; }
        [DataMember]
        public string StaffTypeId { get; set; }
        /// <summary>
        /// ToleranceToValue and ToleranceValue are separate nullable numbers, so either can be sent
        /// without the other.
        /// </summary>
        [DataMember]
        public int? ToleranceToValue { get; set; }
        [DataMember]
        public string ToleranceType { get; set; }
        [DataMember]
        public string ToleranceTypeId { get; set; }
        [DataMember]
        public int? ToleranceValue { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public bool? ReportFormRequired { get; set; }
        /// <summary>
        /// This flag is non-nullable and defaults to false, unlike ReportFormRequired just above
        /// it.
        /// </summary>
        [DataMember]
        public bool ReportFormDataMigrationRequired { get; set; }
        [DataMember]
        public string CBMType { get; set; }
        [DataMember]
        public bool IsJobApproved { get; set; }
        /// <summary>
        /// JsaRequired, JsaPermitRequired and MappedJsaId have the same names and types in
        /// ComponentWorkOrderResponse.
        /// </summary>
        [DataMember]
        public bool JsaRequired { get; set; }
        [DataMember]
        public bool JsaPermitRequired { get; set; }
        [DataMember]
        public string MappedJsaId { get; set; }
        /// <summary>
        /// Work order status and reschedule status each come as id, short code and description.
        /// </summary>
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string WorkOrderStatusShortCode { get; set; }
        [DataMember]
        public string WorkOrderStatusDescription { get; set; }
        [DataMember]
        public string RescheduleStatusId { get; set; }
        [DataMember]
        public string RescheduleStatusShortCode { get; set; }
        [DataMember]
        public string RescheduleStatusDescription { get; set; }
        [DataMember]
        public DateTime? FromRangeDueDate { get; set; }
        [DataMember]
        public bool ToolsAndJigsRequired { get; set; }
        /// <summary>
        /// GoThroughControlOfWork, Criticality, HSEAssessment and RequiredOfficeApproval are
        /// nullable flags. Criticality is a separate member from IsCritical above.
        /// </summary>
        [DataMember]
        public bool? GoThroughControlOfWork { get; set; }
        [DataMember]
        public bool? Criticality { get; set; }
        [DataMember]
        public bool? HSEAssessment { get; set; }
        [DataMember]
        public bool? RequiredOfficeApproval { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
