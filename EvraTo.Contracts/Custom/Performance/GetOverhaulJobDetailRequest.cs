/*
 * Requests overhaul job details for one component; PerformanceDate is nullable and may be left
 * unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Performance
{
    [DataContract]
    public class GetOverhaulJobDetailRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public DateTime? PerformanceDate { get; set; }
    }
}
