/*
 * Holds the full reschedule record for one work order as a data contract. It covers original,
 * requested and new due dates and intervals, requester and approver with their comments, and
 * nested lists of mapped work orders, risk assessments, linked and supporting work orders and
 * extra hazards. The nested types are themselves data contracts, so the whole graph serializes as
 * one message. None of the lists has an initializer, so each stays null unless a caller assigns
 * it, and code that reads them must check for null before enumerating.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RescheduleWorkOrderDetail
    {
        [DataMember]
        public string RescheduleStatusId { get; set; }
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public DateTime? NewDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        /// <summary>
        /// OriginalDueDate, RequestedOn and OriginalToDueDate are non-nullable DateTime, unlike the
        /// other dates here. An unset one serializes as DateTime.MinValue rather than null, so a
        /// null check cannot detect it.
        /// </summary>
        [DataMember]
        public DateTime OriginalDueDate { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public string WorkOrderReasonDescription { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        /// <summary>
        /// ApprovedExtendedBy and ExtendedBy are decimal? and keep fractions.
        /// RescheduleMappedWODetail carries only ExtendedBy.
        /// </summary>
        [DataMember]
        public decimal? ApprovedExtendedBy { get; set; }
        [DataMember]
        public decimal? ExtendedBy { get; set; }
        [DataMember]
        public int? OriginalInterval { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string RescheduleStatusShortCode { get; set; }
        [DataMember]
        public string ApproverComment { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public DateTime RequestedOn { get; set; }
        [DataMember]
        public string RequesterComment { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string RescheduleStatusDescription { get; set; }
        [DataMember]
        public string RevisitComment { get; set; }
        [DataMember]
        public int? OriginalToInterval { get; set; }
        [DataMember]
        public string PorRequestId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public decimal? RequestedInterval { get; set; }
        [DataMember]
        public decimal? RescheduledInterval { get; set; }
        [DataMember]
        public decimal? RescheduleRequestSortIndex { get; set; }
        [DataMember]
        public int? FrequencyValue { get; set; }
        [DataMember]
        public string FrequencyTypeId { get; set; }
        [DataMember]
        public DateTime? NewToDueDate { get; set; }
        [DataMember]
        public DateTime? RequestedToDueDate { get; set; }
        /// <summary>
        /// RequestedToInterval and RescheduledToInterval are decimal? here but int? in
        /// RescheduleMappedWODetail. Copying into the mapped detail needs an explicit cast that
        /// truncates, so 12.5 becomes 12.
        /// </summary>
        [DataMember]
        public decimal? RequestedToInterval { get; set; }
        [DataMember]
        public decimal? RescheduledToInterval { get; set; }
        [DataMember]
        public int? FromFrequencyValue { get; set; }
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public DateTime OriginalToDueDate { get; set; }
        /// <summary>
        /// AssociatedJobs is one string rather than a list of jobs.
        /// </summary>
        [DataMember]
        public string AssociatedJobs { get; set; }
        /// <summary>
        /// Holds one RescheduleMappedWODetail per work order, and each entry carries its own
        /// IsDeleted and CanReschedule flags.
        /// </summary>
        [DataMember]
        public List<RescheduleMappedWODetail> WorkOrdersToReschedule { get; set; }
        [DataMember]
        public string PwrId { get; set; }
        [DataMember]
        public List<RiskAssessmentDetail> RiskAssessment { get; set; }
        [DataMember]
        public List<RescheduleLinkedWorkOrder> MappedWorkOrder { get; set; }
        [DataMember]
        public List<UnplannedWorkOrderDetail> SupportingWorkOrders { get; set; }
        [DataMember]
        public List<HazardDetail> AdditionalHazardList { get; set; }
        [DataMember]
        public bool IsReopenCommentVisible { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string RescheduleRequestTypeId { get; set; }
        /// <summary>
        /// RiskAssessmentMappedComment, JobHistoryLinkedComment and SupportingWOCreatedComment each
        /// sit beside a bool flag on the same subject. An unset flag reads false, while an unset
        /// comment is null.
        /// </summary>
        [DataMember]
        public string RiskAssessmentMappedComment { get; set; }
        [DataMember]
        public bool IsRiskAssessmentMapped { get; set; }
        [DataMember]
        public string JobHistoryLinkedComment { get; set; }
        [DataMember]
        public bool IsJobHistoryLinked { get; set; }
        [DataMember]
        public string SupportingWOCreatedComment { get; set; }
        [DataMember]
        public bool IsSupportingWOCreated { get; set; }
    }
}
