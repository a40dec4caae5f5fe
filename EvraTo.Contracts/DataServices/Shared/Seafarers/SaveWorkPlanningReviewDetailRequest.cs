/*
 * Save request pairing a list of WorkPlanningReviewDetail items with a vessel id; its contract
 * namespace comes from the declared CLR namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Seafarers
{
    [DataContract]
    public class SaveWorkPlanningReviewDetailRequest
    {
        [DataMember]
        public List<EvraTo.Contracts.Custom.JSAPermit.WorkPlanningReviewDetail> ReviewDetails { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
