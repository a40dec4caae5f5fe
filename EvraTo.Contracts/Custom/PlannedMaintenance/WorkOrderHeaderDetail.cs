/*
 * Carries the header of a single work order as a serializable contract with no logic: component,
 * job, interval, status, reschedule and report-form data. Nullability is mixed, and consumers must
 * account for it. DueDate and the five bool flags at the end always hold a value. The From
 * interval pair, RescheduleCount and both report-form flags may be null. Only DataMember
 * properties are serialized, each under its property name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderHeaderDetail
    {
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        /// <summary>
        /// DueDate is not nullable, so a missing value deserializes as DateTime.MinValue rather
        /// than null; FromDueDate below is nullable and may be absent.
        /// </summary>
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string AlternateNumber { get; set; }
        [DataMember]
        public string AlternateType { get; set; }
        [DataMember]
        public string DueDateIntervalType { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string WorkOrderStatus { get; set; }
        [DataMember]
        public string WorkOrderStatusCode { get; set; }
        [DataMember]
        public string ScheduleJobIntervalTypeId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string RescheduleLinkedMocId { get; set; }
        [DataMember]
        public string RescheduleStatusId { get; set; }
        [DataMember]
        public string WorkOrderIndicationTypeId { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        /// <summary>
        /// ReportFormRequired and ReportEformInDraft are bool?, so null is a third state distinct
        /// from false; the bool flags from IsHistoryAvailable onward can't be null.
        /// </summary>
        [DataMember]
        public bool? ReportFormRequired { get; set; }
        /// <summary>
        /// FromIntervalValue and FromDueDate are optional beside the main interval and due date,
        /// and nothing here requires both halves of the pair to be set together.
        /// </summary>
        [DataMember]
        public int? FromIntervalValue { get; set; }
        [DataMember]
        public DateTime? FromDueDate { get; set; }
        [DataMember]
        public bool? ReportEformInDraft { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string ResponsibilityRankShortCode { get; set; }
        [DataMember]
        public string ResponsibilityRankDescription { get; set; }
        [DataMember]
        public string ApproverRankShortCode { get; set; }
        [DataMember]
        public string ApproverRankDescription { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string JsaId { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string CbmTaskType { get; set; }
        [DataMember]
        public string JobSurveyCode { get; set; }
        [DataMember]
        public string ParentReportEformEtpId { get; set; }
        [DataMember]
        public string ReportEformTemplateName { get; set; }
        /// <summary>
        /// WorkOrderHistoryEFhId keeps its mixed-case spelling on the wire, since the member name
        /// is the property name.
        /// </summary>
        [DataMember]
        public string WorkOrderHistoryEFhId { get; set; }
        [DataMember]
        public string ReportEformStatusId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public bool IsHistoryAvailable { get; set; }
        /// <summary>
        /// IsCriticalComponent and IsCritical are separate flags, and this type computes neither
        /// from the other.
        /// </summary>
        [DataMember]
        public bool IsCriticalComponent { get; set; }
        [DataMember]
        public bool ReportFormDataMigrationRequired { get; set; }
        [DataMember]
        public bool JsaRequired { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
    }
}
