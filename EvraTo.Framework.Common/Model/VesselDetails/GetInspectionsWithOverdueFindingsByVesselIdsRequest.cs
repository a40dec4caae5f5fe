/*
 * Same shape as the outstanding-findings request: VesselIds plus CalculateTotals, which reads
 * false when it is not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetInspectionsWithOverdueFindingsByVesselIdsRequest
    {
        [DataMember]
        public bool CalculateTotals { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
    }
}
