/*
 * Pairs a role id and role name with a status id, giving one entry in a workflow's applicable
 * roles list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccApplicableWorkflowRoles
    {
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string StatusId { get; set; }
    }
}
