/*
 * Pairs a role id and role name with a module id in one serializable response.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkFlowMaintainer
{
    [DataContract]
    public class WorkFlowMaintainerRoleResponse
    {
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string ModuleId { get; set; }
    }
}
