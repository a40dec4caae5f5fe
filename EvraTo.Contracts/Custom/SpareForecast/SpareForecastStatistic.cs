/*
 * Pairs one statistic label with its whole-number count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.SpareForecast
{
    [DataContract]
    public class SpareForecastStatistic
    {
        [DataMember]
        public string StatisticLabel { get; set; }
        [DataMember]
        public int StatisticCount { get; set; }
    }
}
