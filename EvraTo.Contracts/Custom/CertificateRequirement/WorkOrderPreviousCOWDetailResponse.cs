/*
 * Returns two lists of work planning responses, one of checklist entries and one of task
 * breakdowns. Their element types are written fully qualified, and both lists are null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CertificateRequirement
{
    [DataContract]
    public class WorkOrderPreviousCOWDetailResponse
    {
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.WorkPlanning.WorkPlanningChecklistResponse> Checklist { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.WorkPlanning.WorkPlanningTaskBreakdownResponse> TaskBreakdownList { get; set; }
    }
}
