using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccApplicableWorkflowDetail
    {
        [DataMember]
        public List<EvraTo.Contracts.Custom.WorkFlowMaintainer.WorkFlowRoleDetail> ApplicableRolesStatusPriority { get; set; }
        [DataMember]
        public string NoOfApprovalsRequired { get; set; }
    }
}
