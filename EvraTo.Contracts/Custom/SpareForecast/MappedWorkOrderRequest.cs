/*
 * Asks for the work orders mapped to one vessel inventory item on a vessel, with both given as
 * string ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.SpareForecast
{
    [DataContract]
    public class MappedWorkOrderRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
    }
}
