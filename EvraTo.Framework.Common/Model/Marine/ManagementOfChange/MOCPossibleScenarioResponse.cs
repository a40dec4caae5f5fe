using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ManagementOfChange
{
    [DataContract]
    public class MOCPossibleScenarioResponse
    {
        [DataMember]
        public string WfdId { get; set; }
        [DataMember]
        public string WorkflowName { get; set; }
        [DataMember]
        public List<object> RequestForChangeList { get; set; }
        [DataMember]
        public List<object> ApprovalPendingList { get; set; }
        [DataMember]
        public List<object> FinalApprovalPendingList { get; set; }
        [DataMember]
        public List<object> OfficeApprovalPendingList { get; set; }
        [DataMember]
        public List<object> ChangeApprovedList { get; set; }
        [DataMember]
        public List<object> FinalChangeApprovedList { get; set; }
        [DataMember]
        public List<object> ClosedList { get; set; }
        [DataMember]
        public List<object> CancelledList { get; set; }
        [DataMember]
        public List<object> ChangeImplementedList { get; set; }
    }
}
