/*
 * Request carrying only a list of vessel ids, with no date range.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class GetOverdueInspectionsByVesselIdsRequest
    {
        [DataMember]
        public List<string> VesselIds { get; set; }
    }
}
