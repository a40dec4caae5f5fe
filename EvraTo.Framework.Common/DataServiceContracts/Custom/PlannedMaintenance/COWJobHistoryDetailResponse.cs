/*
 * Data contract for one job history row, flattened into a single record. It holds the job's
 * identity and type, component, location and task. It also holds the plan, due, start, completion
 * and close dates, risk factor, status and work order status, the performing authority's name and
 * ids, and the linked JSA and e-permit details. Three parallel groups record who rejected,
 * cancelled or stopped the work and when, each as a name, an id and a date. Every date member is
 * nullable, so any of them can be absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWJobHistoryDetailResponse
    {
        [DataMember]
        public DateTime? ActualCompletionDate { get; set; }
        [DataMember]
        public DateTime? ActualStartDate { get; set; }
        [DataMember]
        public string ClosedByUser { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDate { get; set; }
        /// <summary>
        /// Required and mapped flags come in pairs for HSE, JSA and permit. Each is an independent
        /// bool, so a job can be marked required but not mapped.
        /// </summary>
        [DataMember]
        public bool IsHseMapped { get; set; }
        [DataMember]
        public bool IsHseRequired { get; set; }
        [DataMember]
        public bool IsJsaMapped { get; set; }
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsPermitMapped { get; set; }
        [DataMember]
        public bool IsPermitRequired { get; set; }
        [DataMember]
        public string JobNumber { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        /// <summary>
        /// Permits come as a list, while the JSA link is flattened into a number, status id and
        /// status name. So one row can carry several permits but only one JSA.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.WorkPlanning.LinkedWorkPlanningEPermitResponse> LinkedEPermitDetails { get; set; }
        [DataMember]
        public string LinkedJsaNumber { get; set; }
        [DataMember]
        public string LinkedJsaStatusId { get; set; }
        [DataMember]
        public string LinkedJsaStatusName { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        [DataMember]
        public string ParentPpwId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwIdTp { get; set; }
        /// <summary>
        /// The performing authority's name arrives in three parts, and joining them for display is
        /// left to the reader of this contract.
        /// </summary>
        [DataMember]
        public string PerformingAuthorityForename { get; set; }
        [DataMember]
        public string PerformingAuthorityMiddlename { get; set; }
        [DataMember]
        public string PerformingAuthoritySurname { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public DateTime? PlanDate { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string RejectedBy { get; set; }
        [DataMember]
        public string RejectedById { get; set; }
        [DataMember]
        public DateTime? RejectedOn { get; set; }
        [DataMember]
        public string RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string RiskFactorDetails { get; set; }
        /// <summary>
        /// This name ends in a capital ID, unlike the other members, and its serialized name keeps
        /// that spelling.
        /// </summary>
        [DataMember]
        public string SourceHistoryID { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        /// <summary>
        /// The status carries a colour string beside its description and id. This contract does not
        /// fix the colour format.
        /// </summary>
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        [DataMember]
        public string WorkCancelledBy { get; set; }
        [DataMember]
        public string WorkCancelledById { get; set; }
        [DataMember]
        public DateTime? WorkCancelledOn { get; set; }
        [DataMember]
        public string WorkOrderIndicationTypeId { get; set; }
        [DataMember]
        public string WorkOrderStatus { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string WorkStoppedBy { get; set; }
        [DataMember]
        public string WorkStoppedById { get; set; }
        [DataMember]
        public DateTime? WorkStoppedOn { get; set; }
    }
}
