/*
 * Pairs an HSE id and description with an integer type code whose values are not defined here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class HseRiskType
    {
        [DataMember]
        public string HseDescription { get; set; }
        [DataMember]
        public string HseId { get; set; }
        [DataMember]
        public int HseType { get; set; }
    }
}
