/*
 * Carries one planned-maintenance work order's details as a data contract: a plain set of settable
 * properties with no behaviour, which DataContractSerializer writes and reads. Only members marked
 * DataMember are serialized, and each is written under its own property name, so renaming a
 * property changes the element name the other side expects.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderDetail
    {
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        /// <summary>
        /// Nullable, so a work order can have no due date. A null value is still written, as a nil
        /// element, because EmitDefaultValue is left at its default.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string DueDateIntervalType { get; set; }
        /// <summary>
        /// A plain int, so a missing value reads back as 0. The field cannot distinguish "no
        /// estimate" from "an estimate of zero".
        /// </summary>
        [DataMember]
        public int EstimatedManHours { get; set; }
        [DataMember]
        public int IntervalValue { get; set; }
        [DataMember]
        public string JobDescriptionGuidline { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string ResponsibilityRankShortCode { get; set; }
        [DataMember]
        public string WorkOrderStatusCode { get; set; }
        /// <summary>
        /// Three-state flag: true, false, or null when criticality is not given.
        /// </summary>
        [DataMember]
        public bool? IsCriticalJob { get; set; }
        [DataMember]
        public int? FromIntervalValue { get; set; }
        [DataMember]
        public DateTime? FromDueDate { get; set; }
        [DataMember]
        public int? LastCounterReading { get; set; }
        [DataMember]
        public DateTime? LastCounterReadingDate { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        [DataMember]
        public string WorkOrderStatus { get; set; }
        [DataMember]
        public string ResponsibilityRankDescription { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string VesselJobDescription { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public string ScheduleJobIntervalTypeId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string PprId { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string CbmTaskType { get; set; }
        [DataMember]
        public string ApproverRankShortCode { get; set; }
        [DataMember]
        public string ApproverRank { get; set; }
        /// <summary>
        /// These flags are non-nullable bools, so any flag the sender omits deserializes as false.
        /// </summary>
        [DataMember]
        public bool ShowReportForm { get; set; }
        [DataMember]
        public bool ReportFormDataMigrationRequired { get; set; }
        [DataMember]
        public bool IsHSEAssessmentRequired { get; set; }
        [DataMember]
        public bool IsApproverRequired { get; set; }
        [DataMember]
        public bool IsOfficeApproverRequired { get; set; }
    }
}
