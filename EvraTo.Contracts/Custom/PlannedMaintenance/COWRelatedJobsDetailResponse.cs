/*
 * Returns one related job with its name, description and guideline text, due and last completed
 * dates, interval and responsible rank. It also carries counts of mapped and total related jobs,
 * the highest work order risk factor, a safety precaution count and a status with colour.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWRelatedJobsDetailResponse
    {
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        /// <summary>
        /// Cannot be null, unlike LastCompletedDate, so a sender that leaves it unset sends
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public bool? HSEAssessmentRequired { get; set; }
        /// <summary>
        /// A non-nullable int, so an unset interval reads as zero next to the IntervalType text.
        /// </summary>
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string JobGuidelineText { get; set; }
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        /// <summary>
        /// MappedRelatedJobsCount and TotalRelatedJobsCount are independent ints, and nothing in
        /// this type keeps the mapped count at or below the total.
        /// </summary>
        [DataMember]
        public int MappedRelatedJobsCount { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public int TotalRelatedJobsCount { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string WorkOrderMaxRiskFactorRatId { get; set; }
        [DataMember]
        public int? WorkOrderMaxRiskFactor { get; set; }
        [DataMember]
        public string WorkOrderMaxRiskFactorDesc { get; set; }
        [DataMember]
        public int? SafetyPrecautionsCount { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string CowStatusId { get; set; }
        [DataMember]
        public string CowStatus { get; set; }
        [DataMember]
        public string CowStatusColor { get; set; }
    }
}
