/*
 * One named aggregated voyage value with a SortOrder integer; both numbers are non-nullable and
 * default to 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class EumrvVoyageAggregatedDetail
    {
        [DataMember]
        public string AggregatedDetailPoint { get; set; }
        [DataMember]
        public decimal AggregationValue { get; set; }
        [DataMember]
        public int SortOrder { get; set; }
    }
}
