/*
 * Summarizes one office row: average, highest and lowest score, each paired with a color string,
 * plus vessel counts and an active override count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelDashboardOfficeViewDetail
    {
        /// <summary>
        /// A string, not a number, unlike the nullable int vessel counts below.
        /// </summary>
        [DataMember]
        public string ActiveOverrideCount { get; set; }
        [DataMember]
        public decimal? AverageScore { get; set; }
        [DataMember]
        public string AverageScoreColor { get; set; }
        [DataMember]
        public decimal? HighestScore { get; set; }
        [DataMember]
        public string HighestScoreColor { get; set; }
        /// <summary>
        /// Plain bool, so any row sent without it reads as false.
        /// </summary>
        [DataMember]
        public bool IsAllOfficeRow { get; set; }
        [DataMember]
        public decimal? LowestScore { get; set; }
        [DataMember]
        public string LowestScoreColor { get; set; }
        [DataMember]
        public int? NewToManagementVesselCount { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public int? TotalVesselCount { get; set; }
    }
}
