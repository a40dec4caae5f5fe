/*
 * Describes one job in a simultaneous-job listing as a flat DataContract. It holds the job's
 * identity and type, its location, the performing crew member and rank, plan and completion dates,
 * status and colour, and risk values. It also has paired required and mapped flags for JSA,
 * permit, HSE and MOC, plus approved flags for JSA and MOC. Every member is marked DataMember and
 * goes on the wire under its property name, so renaming a property changes the contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class SimultaneousJobDetailResponse
    {
        /// <summary>
        /// The plain bool flags arrive as false when the sender leaves them out, so false cannot
        /// tell an absent value from a real no.
        /// </summary>
        [DataMember]
        public bool IsPerformingAuthoritySame { get; set; }
        /// <summary>
        /// CompletionDate and PlanDate are DateTime?, so null means no date was sent, kept apart
        /// from DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? CompletionDate { get; set; }
        [DataMember]
        public bool IsHseMapped { get; set; }
        [DataMember]
        public bool IsHseRequired { get; set; }
        [DataMember]
        public bool IsJsaApproved { get; set; }
        [DataMember]
        public bool IsJsaMapped { get; set; }
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsMocApproved { get; set; }
        [DataMember]
        public bool IsMocMapped { get; set; }
        [DataMember]
        public bool IsMocRequired { get; set; }
        [DataMember]
        public bool IsPermitMapped { get; set; }
        [DataMember]
        public bool IsPermitRequired { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobNumber { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        /// <summary>
        /// Nested list that stays null rather than empty when absent, so readers must check it
        /// before iterating.
        /// </summary>
        [DataMember]
        public List<LinkedWorkPlanningEPermitResponse> LinkedEPermitDetails { get; set; }
        [DataMember]
        public string LinkedJsaStatusId { get; set; }
        [DataMember]
        public string LinkedJsaStatusName { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string LocationName { get; set; }
        /// <summary>
        /// MaxRiskFactor and RiskFactor are both int?, so a missing score reads as null rather than
        /// 0.
        /// </summary>
        [DataMember]
        public int? MaxRiskFactor { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        [DataMember]
        public string PerformingCrewForeName { get; set; }
        [DataMember]
        public string PerformingCrewId { get; set; }
        /// <summary>
        /// Sent as its own member beside PerformingCrewId; the class does not tie the two together.
        /// </summary>
        [DataMember]
        public string PerformingCrewIdTp { get; set; }
        [DataMember]
        public string PerformingCrewMiddleName { get; set; }
        [DataMember]
        public string PerformingCrewRankDescription { get; set; }
        [DataMember]
        public string PerformingCrewRankId { get; set; }
        [DataMember]
        public string PerformingCrewRankShortCode { get; set; }
        [DataMember]
        public string PerformingCrewSurName { get; set; }
        [DataMember]
        public DateTime? PlanDate { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public int? RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDetails { get; set; }
        [DataMember]
        public string RiskFactorName { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
    }
}
