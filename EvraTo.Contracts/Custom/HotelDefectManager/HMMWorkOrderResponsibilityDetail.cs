/*
 * Carries a change of responsibility for one work order: the old approver, department and rank,
 * mostly as text, next to the new department, rank and approver as ids, plus due date, interval,
 * status, vessel and job type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HMMWorkOrderResponsibilityDetail
    {
        /// <summary>
        /// ApprovalRequired is the only nullable flag here, so it can be absent as well as true or
        /// false.
        /// </summary>
        [DataMember]
        public bool? ApprovalRequired { get; set; }
        /// <summary>
        /// DueDate is not nullable, so when unset it serializes as DateTime.MinValue; IntervalValue
        /// likewise defaults to 0.
        /// </summary>
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public string DueDateIntervalType { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public int IntervalValue { get; set; }
        [DataMember]
        public string OldApprover { get; set; }
        [DataMember]
        public string OldResponsibleDepartment { get; set; }
        [DataMember]
        public string OldResponsibleRankDescription { get; set; }
        [DataMember]
        public string OldResponsibleRankId { get; set; }
        [DataMember]
        public string WorkOrderName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string NewResponsibleDepartmentId { get; set; }
        [DataMember]
        public string NewResponsibleRankId { get; set; }
        [DataMember]
        public string NewApproverId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
    }
}
