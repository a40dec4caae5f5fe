/*
 * Describes one policy header as a data contract, pairing its name and version with category and
 * type ids and names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPolicyHeaderDetail
    {
        [DataMember]
        public string SfpId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string SfcId { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string SfgId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string SfcTypes { get; set; }
        [DataMember]
        public string SfcTypeShortCode { get; set; }
        /// <summary>
        /// Plain bool, so it reads false when missing from the message.
        /// </summary>
        [DataMember]
        public bool IsPolicyActive { get; set; }
    }
}
