/*
 * Serializable record of a rejected report of work done. It holds the work order, history and
 * schedule task it belongs to, who rejected it, in what role and why, and when work was reported
 * and rejected. It also names the component, job, department and rank concerned. Job type,
 * department and rank each arrive as an id, a short code and a description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RejectedReportWorkDoneDetail
    {
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string WOHistoryId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string RejectedByUserId { get; set; }
        [DataMember]
        public string RejectedByUserName { get; set; }
        [DataMember]
        public string RejectedByRoleId { get; set; }
        [DataMember]
        public string RejectedByRole { get; set; }
        [DataMember]
        public string RejectedReason { get; set; }
        [DataMember]
        public DateTime? RWDDate { get; set; }
        [DataMember]
        public DateTime? RejectDate { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        /// <summary>
        /// Names such as JobTypeID and ResponsibleDepartmentID are the serialized names, so
        /// renaming or recasing them changes the contract.
        /// </summary>
        [DataMember]
        public string JobTypeID { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string ResponsibleDepartmentID { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string DepartmentDescription { get; set; }
        [DataMember]
        public string ResponsibleRankID { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string ResponsibleRankDescription { get; set; }
        /// <summary>
        /// TotalHours is a nullable decimal and IsAcknowledeged a nullable bool, so both can be
        /// absent; IsCritical is a plain bool and reads false when not sent.
        /// </summary>
        [DataMember]
        public decimal? TotalHours { get; set; }
        [DataMember]
        public bool? IsAcknowledeged { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
    }
}
