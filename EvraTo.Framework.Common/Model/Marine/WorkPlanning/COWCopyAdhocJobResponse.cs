/*
 * Returns one copied ad hoc job with its number and name, planned, estimated, actual completion
 * and closed dates, who closed it, risk factors, performing authority ids, names and rank, status
 * with its color, and vessel id. The HSE and COW risk fields arrive side by side with different
 * types.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class COWCopyAdhocJobResponse
    {
        /// <summary>
        /// Every date here is DateTime?, so any of them may arrive as null; check HasValue before
        /// use.
        /// </summary>
        [DataMember]
        public DateTime? ActualCompletionDate { get; set; }
        [DataMember]
        public string ClosedBy { get; set; }
        [DataMember]
        public string ClosedById { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        /// <summary>
        /// CowRiskFactor is a string while HseMaxRiskFactor is int?, so the two risk values cannot
        /// be compared without conversion.
        /// </summary>
        [DataMember]
        public string CowRiskFactor { get; set; }
        [DataMember]
        public string CowRiskFactorDescription { get; set; }
        [DataMember]
        public string CowRiskFactorDetails { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDate { get; set; }
        [DataMember]
        public int? HseMaxRiskFactor { get; set; }
        [DataMember]
        public string HseMaxRiskFactorDesc { get; set; }
        [DataMember]
        public string HseMaxRiskFactorRatId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobNumber { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwIdTp { get; set; }
        [DataMember]
        public string PerformingAuthorityForename { get; set; }
        [DataMember]
        public string PerformingAuthorityMiddlename { get; set; }
        [DataMember]
        public string PerformingAuthorityRank { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkId { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkShortCode { get; set; }
        [DataMember]
        public string PerformingAuthoritySurname { get; set; }
        [DataMember]
        public DateTime? PlannedDate { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        /// <summary>
        /// SafetyPrecautionCount is int?, so null means no value was sent, which differs from zero.
        /// </summary>
        [DataMember]
        public int? SafetyPrecautionCount { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        /// <summary>
        /// Named VesId, not VesselId, so the wire member name is VesId.
        /// </summary>
        [DataMember]
        public string VesId { get; set; }
    }
}
