/*
 * Returns a source's highest risk factor as a number with its description and id, beside its
 * safety precaution count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MaxRiskAndSafetyHeaderResponse
    {
        [DataMember]
        public string MaxRiskFactorDesc { get; set; }
        [DataMember]
        public int SafetyPrecautionsCount { get; set; }
        [DataMember]
        public string MaxRiskFactorRatId { get; set; }
        [DataMember]
        public int MaxRiskFactor { get; set; }
    }
}
