/*
 * Holds the stock and adjusted quantity for one inventory item (VivId) and VinId, with a Source
 * string; both counts are non-nullable and default to zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselInventoryValueDetail
    {
        [DataMember]
        public int AdjustedQuantity { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public int Stock { get; set; }
        [DataMember]
        public string VinId { get; set; }
        [DataMember]
        public string VivId { get; set; }
    }
}
