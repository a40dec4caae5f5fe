/*
 * Describes a change of responsibility for a work order, with the due date and interval. It holds
 * the current approver, department and rank beside the new approver, department and rank, which
 * are given as ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderResponsibilityDetail
    {
        [DataMember]
        public bool? ApprovalRequired { get; set; }
        /// <summary>
        /// DueDate and IntervalValue can't be null, while FromDueDate and FromIntervalValue can, so
        /// only the From pair may be missing.
        /// </summary>
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public string DueDateIntervalType { get; set; }
        [DataMember]
        public int IntervalValue { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        /// <summary>
        /// Apart from OldResponsibleRankId, the Old fields hold descriptive text while the New
        /// fields hold ids, so most pairs can't be compared directly.
        /// </summary>
        [DataMember]
        public string OldApprover { get; set; }
        [DataMember]
        public string OldResponsibleDepartment { get; set; }
        [DataMember]
        public string OldResponsibleRankDescription { get; set; }
        [DataMember]
        public string OldResponsibleRankId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string WorkOrderName { get; set; }
        [DataMember]
        public DateTime? FromDueDate { get; set; }
        [DataMember]
        public int? FromIntervalValue { get; set; }
        [DataMember]
        public string NewApproverId { get; set; }
        [DataMember]
        public string NewResponsibleDepartmentId { get; set; }
        [DataMember]
        public string NewResponsibleRankId { get; set; }
        [DataMember]
        public string ScheduleJobIntervalTypeId { get; set; }
    }
}
