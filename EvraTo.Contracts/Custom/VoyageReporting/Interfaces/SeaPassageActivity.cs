/*
 * Summarizes a sea passage: total distance, average speed, fuel totals by fuel kind, the
 * per-report entries in ActivityDetails, and the total time as text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting.Interfaces
{
    [DataContract]
    public class SeaPassageActivity
    {
        /// <summary>
        /// The totals are float?, so null marks a figure that was not supplied, which stays
        /// distinct from 0.
        /// </summary>
        [DataMember]
        public float? TotalDistance { get; set; }
        [DataMember]
        public float? AverageSpeed { get; set; }
        [DataMember]
        public float? TotalFo { get; set; }
        [DataMember]
        public float? TotalLsfo { get; set; }
        [DataMember]
        public float? TotalDo { get; set; }
        [DataMember]
        public float? TotalGo { get; set; }
        [DataMember]
        public List<SeaPassageReportDetails> ActivityDetails { get; set; }
        [DataMember]
        public string TotalTime { get; set; }
    }
}
