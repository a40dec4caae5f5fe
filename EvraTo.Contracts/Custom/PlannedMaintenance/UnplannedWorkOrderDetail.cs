/*
 * Carries the full detail of an unplanned work order: its ids, name, status, job description and
 * type, recurrence settings, responsible rank and department, approval flags and dates, together
 * with associated jobs, mapped components, a safety precaution request, a risk assessment request
 * and required parts. Its status uses the JobStatus enumeration imported from
 * EvraTo.DataServices.Shared.Enumerations.Vessel. Every list property has no initializer and is
 * null until assigned or received, so readers need null checks before iterating.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class UnplannedWorkOrderDetail
    {
        [DataMember]
        public JobDescription JobDescription { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public List<AssociatedJob> AssociatedJobs { get; set; }
        [DataMember]
        public List<MappedComponentDetail> MappedComponents { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string ResponsibleRankDescription { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string WorkOrderName { get; set; }
        /// <summary>
        /// Typed as the JobStatus enumeration rather than a string id, while StatusShortCode and
        /// StatusDescription carry status text as separate strings beside it.
        /// </summary>
        [DataMember]
        public JobStatus WorkOrderStatus { get; set; }
        [DataMember]
        public string ApproverId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public DateTime? DoneDate { get; set; }
        [DataMember]
        public bool HasRescheduled { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsHODApprovalRequired { get; set; }
        [DataMember]
        public bool IsOfficeApprovalRequired { get; set; }
        [DataMember]
        public bool IsShoreStaffInvolved { get; set; }
        [DataMember]
        public string JobDescriptionId { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public int? NoOfWorkOrderToCreate { get; set; }
        [DataMember]
        public string PorRequestId { get; set; }
        /// <summary>
        /// RecurrenceInterval, its id and short code and the nullable RecurrenceValue are
        /// independent members; nothing in this class keeps them consistent with one another.
        /// </summary>
        [DataMember]
        public string RecurrenceInterval { get; set; }
        [DataMember]
        public string RecurrenceIntervalId { get; set; }
        [DataMember]
        public string RecurrenceIntervalShortCode { get; set; }
        [DataMember]
        public int? RecurrenceValue { get; set; }
        [DataMember]
        public string ResponsibleDepartmentId { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public string WorkOrderTypeId { get; set; }
        /// <summary>
        /// A list of ids held in addition to the single WorkOrderId; both are sent independently,
        /// and this list starts null.
        /// </summary>
        [DataMember]
        public List<string> WorkOrderIds { get; set; }
        [DataMember]
        public bool IsBlocked { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// Nested request objects are serialized in place as part of this contract, so their types
        /// must themselves be serializable data contracts.
        /// </summary>
        [DataMember]
        public MappedSafetyPrecautionRequest MappedSafetyPrecaution { get; set; }
        [DataMember]
        public SaveRiskAssessmentDetailRequest SaveRiskAssessmentDetail { get; set; }
        [DataMember]
        public List<SearchPartResponse> RequiredParts { get; set; }
    }
}
