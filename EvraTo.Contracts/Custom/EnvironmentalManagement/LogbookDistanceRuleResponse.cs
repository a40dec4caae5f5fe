/*
 * Returns one distance rule with its identifiers, description, sewage type and rule text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class LogbookDistanceRuleResponse
    {
        [DataMember]
        public string ElrId { get; set; }
        [DataMember]
        public string EalId { get; set; }
        [DataMember]
        public string RuleDescription { get; set; }
        [DataMember]
        public string SewageType { get; set; }
        [DataMember]
        public string RuleId { get; set; }
        [DataMember]
        public string Rule { get; set; }
        [DataMember]
        public string EntId { get; set; }
        [DataMember]
        public string VgtId { get; set; }
        /// <summary>
        /// This distance is nullable, so a rule with no minimum distance carries null, which is not
        /// the same as 0 when distances are compared.
        /// </summary>
        [DataMember]
        public decimal? MinDistanceFromLand { get; set; }
    }
}
