/*
 * Groups tracker rows with unapproved log entries in one response. A list the sender leaves out
 * deserializes as null, so check it before enumerating.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningTrackerDetailResponse
    {
        [DataMember]
        public List<WorkPlanningTrackerDataResponse> TrackerData { get; set; }
        [DataMember]
        public List<WorkPlanningUnApprovedLogDetail> UnApprovedLogDetail { get; set; }
    }
}
