/*
 * Sends a status change for one work plan, keyed by PpwId and VesselId. It carries approval and
 * crew lists, a linked JSA id, crew meeting and acknowledgement dates, the duty-officer note and a
 * maximum risk factor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class UpdateWorkPlanningStatusRequest
    {
        [DataMember]
        public List<WorkPlanningApprovalDetailResponse> ApprovalDetails { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Plain bool, so a request that omits it deserializes with IsDraftMode false.
        /// </summary>
        [DataMember]
        public bool IsDraftMode { get; set; }
        [DataMember]
        public string LinkedJsaId { get; set; }
        /// <summary>
        /// Reuses the crew-list response type as input, so any member added to that class also
        /// becomes part of this request.
        /// </summary>
        [DataMember]
        public List<WorkPlanningCrewListResponse> CrewList { get; set; }
        [DataMember]
        public DateTime? CrewAcknowledgedOn { get; set; }
        [DataMember]
        public DateTime? CrewMeetingDate { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDate { get; set; }
        [DataMember]
        public bool InformedDutyOfficer { get; set; }
        [DataMember]
        public string InformedDutyOfficerComments { get; set; }
        [DataMember]
        public int? MaxRiskFactor { get; set; }
    }
}
