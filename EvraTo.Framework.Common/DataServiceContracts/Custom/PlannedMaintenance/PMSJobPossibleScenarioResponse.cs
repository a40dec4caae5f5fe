/*
 * Response contract holding five lists that share the element type WorkFlowDetailResponse, so
 * which list a row sits in, not the row's own fields, tells its group; any of the five may be
 * null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.Common;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PMSJobPossibleScenarioResponse
    {
        [DataMember]
        public List<WorkFlowDetailResponse> AwaitingApprovalList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> AwaitingGroupApprovalList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> ClosureList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> JobDetailList { get; set; }
        [DataMember]
        public List<WorkFlowDetailResponse> LibraryUpdateList { get; set; }
    }
}
