/*
 * Data contract for one appraisal preview row. It holds AppId, CahId and SetId, vessel and pool
 * labels, a report date, status, rating and score, and an improvement flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDebriefingAppraisalPreview
    {
        [DataMember]
        public string AppId { get; set; }
        [DataMember]
        public string CahId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CplId { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string PoolDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// PerformanceRating is a nullable int and PerformanceAverageScore a nullable decimal, so
        /// either may be absent on its own; the class does not derive one from the other.
        /// </summary>
        [DataMember]
        public int? PerformanceRating { get; set; }
        [DataMember]
        public decimal? PerformanceAverageScore { get; set; }
        [DataMember]
        public bool IsImprovementRequired { get; set; }
    }
}
