/*
 * Request carrying a single RoleIdentifier string as its only member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class AccessRoleRequest
    {
        [DataMember]
        public string RoleIdentifier { get; set; }
    }
}
