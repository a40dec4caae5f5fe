/*
 * Asks which distance rule applies, given a nullable distance from nearest land and the EntId,
 * RuleId and VgtId keys.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class LogbookDistanceRuleRequest
    {
        [DataMember]
        public decimal? DistanceFromNearestLand { get; set; }
        [DataMember]
        public string EntId { get; set; }
        [DataMember]
        public string RuleId { get; set; }
        [DataMember]
        public string VgtId { get; set; }
    }
}
