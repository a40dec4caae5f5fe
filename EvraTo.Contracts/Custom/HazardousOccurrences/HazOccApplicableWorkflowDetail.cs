/*
 * Lists the roles, each with a status, that apply to a hazardous occurrence workflow, together
 * with how many approvals it needs. That approval count is held as a string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.WorkFlowMaintainer;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccApplicableWorkflowDetail
    {
        [DataMember]
        public List<HazOccApplicableWorkflowRoles> ApplicableRolesStatusPriority { get; set; }
        [DataMember]
        public string NoOfApprovalsRequired { get; set; }
    }
}
