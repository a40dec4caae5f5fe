/*
 * Pairs a role identifier with a nullable priority, which stays null when none was supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class AuthorizationRightsResponse
    {
        [DataMember]
        public int? Priority { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
    }
}
