/*
 * Groups the WorkFlowDetailResponse entries of one workflow, named by WfdId and WorkflowName, into
 * nine lists, one per stage. The entry type comes from the shared Marine.Common model. Any list
 * that is not set stays null, so code reading these lists has to handle null as well as empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.Common;

namespace EvraTo.Framework.Common.Model.Marine.ManagementOfChange
{
    [DataContract]
    public class MOCPossibleScenarioResponse
    {
        [DataMember]
        public string WfdId { get; set; }
        [DataMember]
        public string WorkflowName { get; set; }
        /// <summary>
        /// The nine lists are independent of each other, and nothing in this type stops the same
        /// entry from appearing in more than one of them.
        /// </summary>
        [DataMember]
        public List<WorkFlowDetailResponse> RequestForChangeList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> ApprovalPendingList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> FinalApprovalPendingList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> OfficeApprovalPendingList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> ChangeApprovedList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> FinalChangeApprovedList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> ClosedList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> CancelledList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> ChangeImplementedList { get; set; }
    }
}
