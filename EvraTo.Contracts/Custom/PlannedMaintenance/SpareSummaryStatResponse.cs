/*
 * Pairs a text label with an integer count, serialized as one summary statistic entry for spares.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SpareSummaryStatResponse
    {
        [DataMember]
        public int StatisticCount { get; set; }
        [DataMember]
        public string StatisticLabel { get; set; }
    }
}
