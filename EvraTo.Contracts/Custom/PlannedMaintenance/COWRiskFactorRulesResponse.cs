/*
 * Returns a risk count and a risk factor id; CowRiskCount is a plain int, so zero and an unset
 * count look the same.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWRiskFactorRulesResponse
    {
        [DataMember]
        public int CowRiskCount { get; set; }
        [DataMember]
        public string COWRiskFactorId { get; set; }
    }
}
