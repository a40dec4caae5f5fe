/*
 * Request for a set of vessel ids over a date range; FromDate and ToDate are not nullable, so
 * unset values are DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class GetDueInspectionsByVesselIdsRequest
    {
        [DataMember]
        public List<string> VesselIds { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
