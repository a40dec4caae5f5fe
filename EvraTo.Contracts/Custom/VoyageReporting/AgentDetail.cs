/*
 * Describes a vessel agent, with the agent's name, address and telephone, and the company the
 * agent belongs to.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class AgentDetail
    {
        [DataMember]
        public string AgentId { get; set; }
        /// <summary>
        /// AgentType is nullable, so a report can leave the agent type unset, and null is distinct
        /// from every VesselAgentType member.
        /// </summary>
        [DataMember]
        public VesselAgentType? AgentType { get; set; }
        [DataMember]
        public string AgentName { get; set; }
        [DataMember]
        public string AgentAddress { get; set; }
        [DataMember]
        public string Telephone { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string Address { get; set; }
    }
}
