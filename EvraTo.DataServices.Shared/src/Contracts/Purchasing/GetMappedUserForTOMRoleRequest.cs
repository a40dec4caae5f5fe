/*
 * Request contract that carries a single RoleId for looking up mapped users.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class GetMappedUserForTOMRoleRequest
    {
        [DataMember]
        public string RoleId { get; set; }
    }
}
