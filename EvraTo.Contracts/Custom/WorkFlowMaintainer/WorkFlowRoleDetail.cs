/*
 * Holds one role entry used in a workflow step's RoleList. It has a role id and name, a StatusId,
 * a plain IsDeleted flag that reads false when unset, and WfaId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkFlowMaintainer
{
    [DataContract]
    public class WorkFlowRoleDetail
    {
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string WfaId { get; set; }
    }
}
