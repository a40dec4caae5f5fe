/*
 * Carries one sea condition entry of a load point as a data contract: a name lookup id, a nullable
 * decimal value, a second lookup id and a nullable Deleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class VesselPerformanceTrialSeaConditionDetail
    {
        [DataMember]
        public string TscId { get; set; }
        [DataMember]
        public string TalIdSeaConditionName { get; set; }
        [DataMember]
        public decimal? SeaConditionValue { get; set; }
        [DataMember]
        public string TalIdSeaConditionLookup { get; set; }
        [DataMember]
        public bool? Deleted { get; set; }
    }
}
