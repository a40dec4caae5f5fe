/*
 * Describes one work order row as a data contract. It carries the PpwId, component and task, due
 * and plan dates, the performing authority's crew and rank fields, risk factor fields, the
 * responsible rank, JSA flags and several status ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Seafarers
{
    [DataContract]
    public class EditReviewParentCOWDetailRespone
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Non-nullable, so it reads as false when omitted, while the JSA flags below are nullable
        /// and stay null.
        /// </summary>
        [DataMember]
        public bool IsJobCritical { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwIdTp { get; set; }
        [DataMember]
        public string PerformingAuthorityForename { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkId { get; set; }
        [DataMember]
        public string PerformingAuthoritySurname { get; set; }
        [DataMember]
        public DateTime? PlanDate { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string RiskFactorReason { get; set; }
        /// <summary>
        /// Nullable count, so null means no value was sent, which differs from 0.
        /// </summary>
        [DataMember]
        public int? SafetyPrecautionsCount { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        [DataMember]
        public string WorkOrderIndicationTypeId { get; set; }
        [DataMember]
        public bool? WorkOrderJsaPermitRequired { get; set; }
        [DataMember]
        public bool? WorkOrderJsaRequired { get; set; }
        [DataMember]
        public string WorkOrderMappedJsaId { get; set; }
        /// <summary>
        /// The maximum risk factor comes as a number, a description and a RatId in three separate
        /// members, and the contract does not keep them in step.
        /// </summary>
        [DataMember]
        public int? WorkOrderMaxRiskFactor { get; set; }
        [DataMember]
        public string WorkOrderMaxRiskFactorDesc { get; set; }
        [DataMember]
        public string WorkOrderMaxRiskFactorRatId { get; set; }
        [DataMember]
        public string WorkOrderResponsibleRankDescription { get; set; }
        [DataMember]
        public string WorkOrderResponsibleRankId { get; set; }
        [DataMember]
        public string WorkOrderResponsibleRankShortCode { get; set; }
        [DataMember]
        public string WorkOrderStatusId { get; set; }
        [DataMember]
        public string WorkPlanningStatusId { get; set; }
    }
}
