/*
 * Serializable detail of one work order's reschedule request. It holds the mapped, supporting and
 * to-be-rescheduled work orders, risk assessment and extra hazards, and requested and approved
 * extension values with their dates. It also carries the reason, requester and approver comments,
 * and three flags, each paired with its own comment.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RescheduleCounterWODetail
    {
        [DataMember]
        public List<RescheduleLinkedWorkOrder> MappedWorkOrder { get; set; }
        [DataMember]
        public List<UnplannedWorkOrderDetail> SupportingWorkOrders { get; set; }
        [DataMember]
        public List<RescheduleMappedWODetail> WorkOrdersToReschedule { get; set; }
        [DataMember]
        public List<RiskAssessmentDetail> RiskAssessment { get; set; }
        [DataMember]
        public string RescheduleStatus { get; set; }
        [DataMember]
        public List<HazardDetail> AdditionalHazardList { get; set; }
        /// <summary>
        /// Approval values are ApprovedExtendedBy and ApprovedOn, request values are
        /// RequestedInterval and RequestedOn, and ExtendedBy and NewInterval sit beside them. All
        /// are nullable and set independently.
        /// </summary>
        [DataMember]
        public int? ApprovedExtendedBy { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public int? ExtendedBy { get; set; }
        [DataMember]
        public int? NewInterval { get; set; }
        [DataMember]
        public int? RequestedInterval { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public string ReasonId { get; set; }
        [DataMember]
        public string ReasonDescription { get; set; }
        [DataMember]
        public string RequesterComment { get; set; }
        [DataMember]
        public string ApproverComment { get; set; }
        /// <summary>
        /// Each Is flag is a plain bool paired with its own comment string. The flag reads false
        /// when absent, and the comment is set regardless of the flag.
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
        [DataMember]
        public string VesselId { get; set; }
    }
}
