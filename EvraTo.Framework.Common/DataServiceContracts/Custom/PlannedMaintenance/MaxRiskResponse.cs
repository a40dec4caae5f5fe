/*
 * Serializable contract carrying one maximum risk factor as three strings, so even the factor
 * value arrives as text rather than a number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MaxRiskResponse
    {
        [DataMember]
        public string MaxRiskFactorDesc { get; set; }
        [DataMember]
        public string MaxRiskFactorRatId { get; set; }
        [DataMember]
        public string MaxRiskFactor { get; set; }
    }
}
