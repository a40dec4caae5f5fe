/*
 * Pairs a request id with a list of planning cell ids; the list is null until a caller assigns
 * one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class GetOptVesselDetailByCrewpoolIdRequest
    {
        [DataMember]
        public List<string> PlanningCellIds { get; set; }
        [DataMember]
        public string RequestId { get; set; }
    }
}
