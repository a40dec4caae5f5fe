/*
 * Counts of e-permits per status bucket; each is a plain int that reads 0 when absent from a
 * payload.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class VesselEPermitLegendsResponse
    {
        [DataMember]
        public int PlannedCount { get; set; }
        [DataMember]
        public int AwaitingMasterCount { get; set; }
        [DataMember]
        public int AwaitingOfficeCount { get; set; }
        [DataMember]
        public int AwaitingClosureCount { get; set; }
    }
}
