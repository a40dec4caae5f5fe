/*
 * Serializable role record with an ID, description text and a flag marking the primary role.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class Role
    {
        [DataMember]
        public string RoleId { get; set; }

        [DataMember]
        public string RoleDescription { get; set; }

        [DataMember]
        public bool IsPrimary { get; set; }
    }
}
