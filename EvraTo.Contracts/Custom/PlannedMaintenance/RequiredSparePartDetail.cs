/*
 * Detail of a required spare part: alternative part numbers, mapped components, inventory and
 * storage locations, plus counts. PendingOrderCount is nullable while RequiredInNext30Days is a
 * plain int that reads 0 when absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RequiredSparePartDetail
    {
        [DataMember]
        public List<AlternativePartNumber> AlternativePartNumber { get; set; }
        [DataMember]
        public List<string> MappedComponent { get; set; }
        [DataMember]
        public int? PendingOrderCount { get; set; }
        [DataMember]
        public int RequiredInNext30Days { get; set; }
        [DataMember]
        public VesselInventoryDetail VesselInventoryDetail { get; set; }
        [DataMember]
        public List<VesselInventoryLocation> SpareLocations { get; set; }
    }
}
