/*
 * One point for a trial graph: a parameter's average value at a load percentage, tied to a monthly
 * performance id.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class TrialGraphDetail
    {
        [DataMember]
        public decimal ParameterAverageValue { get; set; }
        [DataMember]
        public string MonthlyPerformanceId { get; set; }
        [DataMember]
        public decimal LoadPercentage { get; set; }
        [DataMember]
        public string ParameterName { get; set; }
        [DataMember]
        public string ParameterId { get; set; }
        /// <summary>
        /// Non-nullable, so an absent count deserializes as 0.
        /// </summary>
        [DataMember]
        public int ParameterCount { get; set; }
    }
}
