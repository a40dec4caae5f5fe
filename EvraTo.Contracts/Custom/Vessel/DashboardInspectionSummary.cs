/*
 * Carries dashboard counts: overdue inspections, outstanding and overdue findings, and items due
 * within 7, 30, 60 and 90 days.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class DashboardInspectionSummary
    {
        /// <summary>
        /// Every count is int?, so null stays distinct from a count of 0.
        /// </summary>
        [DataMember]
        public int? InspectionOverdue { get; set; }
        [DataMember]
        public int? FindingsOutstanding { get; set; }
        [DataMember]
        public int? FindingsOverdue { get; set; }
        [DataMember]
        public int? DueInSevenDaysCount { get; set; }
        [DataMember]
        public int? DueInThirtyDaysCount { get; set; }
        [DataMember]
        public int? DueInSixtyDaysCount { get; set; }
        [DataMember]
        public int? DueInNinetyDaysCount { get; set; }
    }
}
