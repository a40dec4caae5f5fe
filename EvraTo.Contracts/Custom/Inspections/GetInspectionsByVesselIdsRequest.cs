/*
 * Request with vessel ids and a non-nullable date range, plus a CalculateTotals flag that defaults
 * to false when unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class GetInspectionsByVesselIdsRequest
    {
        [DataMember]
        public List<string> VesselIds { get; set; }
        [DataMember]
        public bool CalculateTotals { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
