/*
 * Role list filter: a RoleName string and a LoadOnlyVesselRoles flag that may be left null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class GetRoleListRequest
    {
        [DataMember]
        public bool? LoadOnlyVesselRoles { get; set; }
        [DataMember]
        public string RoleName { get; set; }
    }
}
