/*
 * Serializable response grouping JsaWorkflowDetail role entries into one list per stage, namely
 * approval pending, office approval pending, approved, planned, completed and cancelled, alongside
 * a workflow id and name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.JSA
{
    [DataContract]
    public class JsaPossibleScenarioResponse
    {
        /// <summary>
        /// Each list has no initializer, so it is null unless the sender fills it; readers should
        /// not assume an empty list.
        /// </summary>
        [DataMember]
        public List<JsaWorkflowDetail> ApprovalPendingList { get; set; }
        [DataMember]
        public List<JsaWorkflowDetail> OfficeApprovalPendingList { get; set; }
        [DataMember]
        public List<JsaWorkflowDetail> ApprovedList { get; set; }
        [DataMember]
        public string WfdId { get; set; }
        [DataMember]
        public string WorkflowName { get; set; }
        [DataMember]
        public List<JsaWorkflowDetail> PlannedList { get; set; }
        [DataMember]
        public List<JsaWorkflowDetail> CompletedList { get; set; }
        [DataMember]
        public List<JsaWorkflowDetail> CancelledList { get; set; }
    }
}
