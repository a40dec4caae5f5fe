/*
 * Request contract carrying a list of WorkPlanningApprovalDetailResponse rows together with a
 * vessel and a PpwId; the list is null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RejectWorkPlanningJobRequest
    {
        [DataMember]
        public List<WorkPlanningApprovalDetailResponse> ApprovalDetail { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PpwId { get; set; }
    }
}
