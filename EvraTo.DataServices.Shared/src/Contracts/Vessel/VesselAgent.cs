/*
 * Contact record for an agent linked to a vessel: name, address, country, telephone, fax, email,
 * web address and post code, with an AgentType enum value and a vessel position id.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselAgent
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AgentId { get; set; }
        [DataMember]
        public string AgentName { get; set; }
        [DataMember]
        public string AgentAddress { get; set; }
        [DataMember]
        public string AgentCountry { get; set; }
        [DataMember]
        public string AgentTelephone { get; set; }
        [DataMember]
        public string AgentFax { get; set; }
        [DataMember]
        public string AgentEmail { get; set; }
        [DataMember]
        public string AgentWebAddress { get; set; }
        [DataMember]
        public string AgentPostCode { get; set; }
        /// <summary>
        /// An enum value, so when unset it holds the enum's zero value.
        /// </summary>
        [DataMember]
        public VesselAgentType AgentType { get; set; }
        [DataMember]
        public string VesselPositionId { get; set; }
        /// <summary>
        /// Plain int, so it reads 0 when the sender leaves it out.
        /// </summary>
        [DataMember]
        public int DeliveryAddressCount { get; set; }
    }
}
