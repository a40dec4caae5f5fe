/*
 * Returns one planned job awaiting permit approval, with the same member set as
 * COWPendingJsaApprovalDetailResponse: source and task, plan, estimated completion and due dates,
 * status and color, performing authority ids and names, job type and component, risk factor
 * fields, linked JSA state, required and mapped flags, work order status and linked e-permits. A
 * change to one class's members is not reflected in the other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class COWPendingPermitApprovalDetailResponse
    {
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        /// <summary>
        /// PlanDate, EstimatedCompletionDate and DueDate are DateTime?, so each can be null
        /// independently.
        /// </summary>
        [DataMember]
        public DateTime? PlanDate { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDate { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwIdTp { get; set; }
        [DataMember]
        public string PerformingAuthorityForename { get; set; }
        [DataMember]
        public string PerformingAuthorityMiddlename { get; set; }
        [DataMember]
        public string PerformingAuthoritySurname { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkId { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string JobNumber { get; set; }
        [DataMember]
        public string LinkedJsaStatusId { get; set; }
        [DataMember]
        public string LinkedJsaStatusName { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        /// <summary>
        /// RiskFactor is a string beside MlaIdRiskFactor, RiskFactorDescription and
        /// RiskFactorDetails, so any numeric comparison needs parsing first.
        /// </summary>
        [DataMember]
        public string RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string RiskFactorDetails { get; set; }
        /// <summary>
        /// LinkedJsaRefNo is int? and can be null, unlike the RefNumber int in
        /// LinkedWorkPlanningJsaResponse.
        /// </summary>
        [DataMember]
        public int? LinkedJsaRefNo { get; set; }
        [DataMember]
        public string LinkedJsaUpdatedSite { get; set; }
        /// <summary>
        /// Each Required and Mapped pair is non-nullable bool, so an omitted flag deserializes as
        /// false.
        /// </summary>
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsJsaMapped { get; set; }
        [DataMember]
        public bool IsHseRequired { get; set; }
        [DataMember]
        public bool IsHseMapped { get; set; }
        [DataMember]
        public bool IsPermitRequired { get; set; }
        [DataMember]
        public bool IsPermitMapped { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string WorkOrderStatus { get; set; }
        /// <summary>
        /// LinkedEPermitDetails has no initializer, so it is null when not sent; each element is a
        /// LinkedWorkPlanningEPermitResponse with its own Authorities list.
        /// </summary>
        [DataMember]
        public List<LinkedWorkPlanningEPermitResponse> LinkedEPermitDetails { get; set; }
    }
}
