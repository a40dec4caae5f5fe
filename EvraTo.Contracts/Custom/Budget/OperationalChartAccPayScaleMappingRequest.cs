/*
 * Requests mappings for one ChartHeaderId. IsFetchCrewRanks is false unless the sender sets it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class OperationalChartAccPayScaleMappingRequest
    {
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public bool IsFetchCrewRanks { get; set; }
    }
}
