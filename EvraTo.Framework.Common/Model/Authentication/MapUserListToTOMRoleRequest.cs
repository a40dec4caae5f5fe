/*
 * Carries one RoleId and a list of user ids; duplicates in the list are not filtered here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Authentication
{
    [DataContract]
    public class MapUserListToTOMRoleRequest
    {
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public List<string> UserIds { get; set; }
    }
}
