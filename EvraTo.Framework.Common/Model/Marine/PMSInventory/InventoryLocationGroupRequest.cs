/*
 * Serializable request for a vessel's inventory location groups; the flag for including unmapped
 * locations is false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSInventory
{
    [DataContract]
    public class InventoryLocationGroupRequest
    {
        [DataMember]
        public bool IncludeUnmappedLocations { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
