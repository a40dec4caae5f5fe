/*
 * Request contract that carries a single RoleId for looking up available users.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class GetAvailableUserForTOMRoleRequest
    {
        [DataMember]
        public string RoleId { get; set; }
    }
}
