/*
 * Links one part in a vessel inventory to one component, each identified by a string id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MapSpareComponent
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public string PartId { get; set; }
    }
}
