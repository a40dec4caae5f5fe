/*
 * Carries counters for one vessel id as a data contract: a total, due, overdue and never-done
 * count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselEformStatisticsDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// All four counts are non-nullable ints and read 0 when not supplied.
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public int DueCount { get; set; }
        [DataMember]
        public int OverDueCount { get; set; }
        [DataMember]
        public int NeverDoneCount { get; set; }
    }
}
