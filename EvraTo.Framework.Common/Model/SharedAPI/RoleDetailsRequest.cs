/*
 * Request form of a role, with the same six members and types as RoleDetails in a different order.
 * DataContractSerializer orders unnumbered members alphabetically, so both types serialize their
 * members in the same order.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class RoleDetailsRequest
    {
        [DataMember]
        public bool? IsApplicableForVessel { get; set; }
        [DataMember]
        public bool? IsDefaultRoleForVessel { get; set; }
        [DataMember]
        public Guid RoleId { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string StartupModuleIdentifier { get; set; }
    }
}
