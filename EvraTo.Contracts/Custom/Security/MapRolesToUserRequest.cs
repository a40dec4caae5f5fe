/*
 * Assigns a list of roles, each given as a MappingDetails entry, to the user named by UserId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class MapRolesToUserRequest
    {
        [DataMember]
        public List<MappingDetails> RoleIds { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
