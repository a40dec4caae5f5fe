/*
 * Appraisal counts by state, all non-nullable ints that read as 0 when absent from the payload.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class AppraisalSummaryStats
    {
        [DataMember]
        public int OverDueCount { get; set; }
        [DataMember]
        public int DueIn30DaysCount { get; set; }
        [DataMember]
        public int DueCount { get; set; }
        [DataMember]
        public int CompletedCount { get; set; }
        /// <summary>
        /// Stored, not computed: setting DueCount to 3 and CompletedCount to 5 leaves TotalCount at
        /// whatever was assigned.
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public int AwaitingApprovalCount { get; set; }
        [DataMember]
        public int AwaitingSignOffCount { get; set; }
    }
}
