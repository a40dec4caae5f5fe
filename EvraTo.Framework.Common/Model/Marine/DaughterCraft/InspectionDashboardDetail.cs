/*
 * Holds four inspection counts for a dashboard: due, never done, overdue and total in period. Each
 * is a plain int, so an unset count reads as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class InspectionDashboardDetail
    {
        [DataMember]
        public int InspectionDueCount { get; set; }
        [DataMember]
        public int InspectionNeverDoneCount { get; set; }
        [DataMember]
        public int InspectionOverdueCount { get; set; }
        [DataMember]
        public int TotalInPeriodCount { get; set; }
    }
}
