/*
 * Requests a client's fleets by ClientId, optionally narrowed by fleet name and a nullable active
 * flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class GetClientFleetsRequest
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
    }
}
