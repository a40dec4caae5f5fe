/*
 * Request for linked break-in-passage data, keyed by PtrId and VesselId, both strings that are
 * null if omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LinkedBreakInPassageWithComponentRequest
    {
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
