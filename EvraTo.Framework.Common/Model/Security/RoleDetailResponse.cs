/*
 * Pairs a role's name with its identifier; the lower-case member names are serialized as written.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class RoleDetailResponse
    {
        [DataMember]
        public string roleName { get; set; }
        [DataMember]
        public string roleIdentifier { get; set; }
    }
}
