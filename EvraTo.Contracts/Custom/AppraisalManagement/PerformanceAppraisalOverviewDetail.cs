/*
 * Counts of appraisals, mid-term reviews and sign-on meetings by due or overdue state, plus
 * completed appraisals.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class PerformanceAppraisalOverviewDetail
    {
        [DataMember]
        public int AppraisalCompletedCount { get; set; }
        [DataMember]
        public int MidTermReviewOverdueCount { get; set; }
        [DataMember]
        public int MidTermReviewDueCount { get; set; }
        [DataMember]
        public int SignOnMeetingOverdueCount { get; set; }
        [DataMember]
        public int SignOnMeetingDueCount { get; set; }
        [DataMember]
        public int AppraisalDueDateCount { get; set; }
        /// <summary>
        /// Every count is a non-nullable int that reads as 0 when missing; none is summed from the
        /// others.
        /// </summary>
        [DataMember]
        public int AppraisalOverdueDateCount { get; set; }
    }
}
