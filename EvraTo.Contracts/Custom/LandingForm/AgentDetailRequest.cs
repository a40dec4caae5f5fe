/*
 * Looks up agent details by PosId and PortId, both strings that may arrive as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class AgentDetailRequest
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PortId { get; set; }
    }
}
