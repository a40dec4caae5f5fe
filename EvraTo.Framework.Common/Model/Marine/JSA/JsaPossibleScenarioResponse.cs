using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.JSA
{
    [DataContract]
    public class JsaPossibleScenarioResponse
    {
        [DataMember]
        public List<object> ApprovalPendingList { get; set; }
        [DataMember]
        public List<object> OfficeApprovalPendingList { get; set; }
        [DataMember]
        public List<object> ApprovedList { get; set; }
        [DataMember]
        public string WfdId { get; set; }
        [DataMember]
        public string WorkflowName { get; set; }
        [DataMember]
        public List<object> PlannedList { get; set; }
        [DataMember]
        public List<object> CompletedList { get; set; }
        [DataMember]
        public List<object> CancelledList { get; set; }
    }
}
