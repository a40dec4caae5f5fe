/*
 * Requests the fleets linked to one user by UserId, optionally narrowed by fleet name and a
 * nullable active flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class GetUserFleetsRequest
    {
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
