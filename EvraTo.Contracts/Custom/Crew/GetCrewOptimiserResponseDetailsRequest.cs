/*
 * Carries a request id with a vessel id and a planning cell id as three plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class GetCrewOptimiserResponseDetailsRequest
    {
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PlanningCellId { get; set; }
    }
}
