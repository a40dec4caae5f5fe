/*
 * Capacity of one bunker oil type on a vessel, with type and label strings and nullable volume and
 * weight that stay nil when unknown.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselOilCapacity
    {
        [DataMember]
        public string BunkerOilType { get; set; }
        [DataMember]
        public string BunkerOilLabelType { get; set; }
        [DataMember]
        public decimal? Volume { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PlkIdRobType { get; set; }
    }
}
