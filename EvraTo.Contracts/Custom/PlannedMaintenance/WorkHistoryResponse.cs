/*
 * Carries one row of work-order history across a serialization boundary as a flat set of
 * properties, with no behaviour, validation or constructor logic of its own. Only members marked
 * DataMember belong to the contract. Each member's wire name is its property name, so renaming a
 * property or the class changes what clients must send and read. Under DataContractSerializer,
 * members without an Order are written alphabetically, not in the order declared here.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkHistoryResponse
    {
        [DataMember]
        public string Interval { get; set; }
        /// <summary>
        /// WOClosedDate and WOCompletedDate are both nullable and independent of each other;
        /// nothing here keeps them in order or requires one when the other is set.
        /// </summary>
        [DataMember]
        public DateTime? WOClosedDate { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public DateTime? WOCompletedDate { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// Non-nullable flags such as HasReportForm and IsCritical read as false when the sender
        /// leaves them out, so an absent value can't be told apart from an explicit false.
        /// </summary>
        [DataMember]
        public bool HasReportForm { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public int? NoOfDays { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string WorkOrderIndicationId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string DepartmentDescription { get; set; }
        [DataMember]
        public string IntervalId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string ResponsibleRankDescription { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string WOClass { get; set; }
        [DataMember]
        public int? ReportedRunningHours { get; set; }
        [DataMember]
        public bool ScheduleTaskExists { get; set; }
        /// <summary>
        /// HasAttachments and AttachmentCount are carried separately and neither is derived from
        /// the other, so they can disagree, for example true with a count of 0.
        /// </summary>
        [DataMember]
        public bool HasAttachments { get; set; }
        [DataMember]
        public string DefectWorkOrderId { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public bool IsScheduleTaskDeleted { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string WOTypeShortCode { get; set; }
        [DataMember]
        public string WOTypeDescription { get; set; }
        /// <summary>
        /// A decimal keeps a value such as 0.1 exact, which a float or double can't.
        /// </summary>
        [DataMember]
        public decimal? TotalHours { get; set; }
        [DataMember]
        public bool IsUnexpectedWork { get; set; }
        [DataMember]
        public bool IsComponentActiveWhileRWD { get; set; }
        [DataMember]
        public string EquipmentCategoryName { get; set; }
        /// <summary>
        /// Unlike the other flags, IsOffHireLinked is nullable, so it has three states: true, false
        /// and not supplied.
        /// </summary>
        [DataMember]
        public bool? IsOffHireLinked { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string WorkPlanningId { get; set; }
        [DataMember]
        public string WorkPlanningJobNumber { get; set; }
        [DataMember]
        public string WorkPlanningStatusId { get; set; }
        [DataMember]
        public string EfhId { get; set; }
    }
}
