/*
 * Requests a comparison of performance data for one engine between a single trial and a set of
 * monthly performance records, each side with its own parameter list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Performance
{
    [DataContract]
    public class CompareVesPerformanceRequest
    {
        [DataMember]
        public string EngineId { get; set; }
        [DataMember]
        public List<string> MonthlyPerfEngineParameters { get; set; }
        [DataMember]
        public List<string> MonthlyPerformanceIds { get; set; }
        /// <summary>
        /// TrialId is a single value while MonthlyPerformanceIds is a list, so one trial is set
        /// against many monthly records.
        /// </summary>
        [DataMember]
        public List<string> TrialEngineParameters { get; set; }
        [DataMember]
        public string TrialId { get; set; }
    }
}
