/*
 * Holds a work planning review as a data contract: a list of related jobs typed from the
 * PlannedMaintenance contracts, performing authority crew and rank ids, a plan date, a risk factor
 * reason, and source, type and title strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Contracts.Custom.JSAPermit
{
    [DataContract]
    public class WorkPlanningReviewDetail
    {
        /// <summary>
        /// Has no initializer, so it arrives as null, not as an empty list, when the sender leaves
        /// it out.
        /// </summary>
        [DataMember]
        public List<COWRelatedJobsDetailResponse> RelatedJobs { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwIdTp { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkId { get; set; }
        [DataMember]
        public DateTime? PlanDate { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string RiskFactorReason { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string Title { get; set; }
    }
}
