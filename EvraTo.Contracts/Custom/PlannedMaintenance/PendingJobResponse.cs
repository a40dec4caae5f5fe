/*
 * Serializable job-request row that gathers the request itself, its job and component, vessel and
 * office names, and interval details. It also records the requester, approver, technical approver
 * and completer, with their times and role names, plus the library update status. Every date is
 * nullable except TechApprovedOn. Interval is a list of TaskIntervalValue items from the
 * PMSWorkBasket model namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PendingJobResponse
    {
        [DataMember]
        public string ApproverComment { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        [DataMember]
        public string RequestorComment { get; set; }
        /// <summary>
        /// Serialized under the name RequstedBy as written, so renaming it changes the contract.
        /// </summary>
        [DataMember]
        public string RequstedBy { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string ClosedBy { get; set; }
        [DataMember]
        public DateTime? ClosedOn { get; set; }
        [DataMember]
        public string RequestType { get; set; }
        [DataMember]
        public string RequestNumber { get; set; }
        /// <summary>
        /// Nullable decimal, so a row can lack a sort key or use a fractional one.
        /// </summary>
        [DataMember]
        public decimal? SortIndex { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string TechOfficeName { get; set; }
        [DataMember]
        public string TechFleetName { get; set; }
        [DataMember]
        public string JobInterval { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string ChangedJobDetails { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string NewJobDescription { get; set; }
        [DataMember]
        public string ApproverRoleName { get; set; }
        /// <summary>
        /// The interval type comes as a text and id pair, while Interval holds the
        /// TaskIntervalValue items.
        /// </summary>
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        /// <summary>
        /// Can be null as well as empty after deserialization, so readers should check both before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<TaskIntervalValue> Interval { get; set; }
        [DataMember]
        public string TechnicalApprovedBy { get; set; }
        [DataMember]
        public string TechApproverRoleName { get; set; }
        [DataMember]
        public string LinkedJobId { get; set; }
        /// <summary>
        /// The wire name keeps the underscore exactly as written.
        /// </summary>
        [DataMember]
        public string Lvd_Id { get; set; }
        [DataMember]
        public string LibraryUpdateStatusId { get; set; }
        [DataMember]
        public string LibraryUpdateStatus { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        /// <summary>
        /// Serialized as TechApproverCommet, exactly as written.
        /// </summary>
        [DataMember]
        public string TechApproverCommet { get; set; }
        [DataMember]
        public string CompletedBy { get; set; }
        [DataMember]
        public DateTime? CompletedOn { get; set; }
        [DataMember]
        public string CompletedRoleName { get; set; }
        [DataMember]
        public string ClosureRemarks { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        /// <summary>
        /// Unlike the other dates here, this one is not nullable. It is always serialized and reads
        /// back as DateTime.MinValue when missing, so an unset approval time cannot be detected by
        /// null.
        /// </summary>
        [DataMember]
        public DateTime TechApprovedOn { get; set; }
    }
}
