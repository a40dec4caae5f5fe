/*
 * Request data contract for the inventory locations of one vessel, narrowed by a location name
 * string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Grids.BaseRequest
{
    [DataContract]
    public class GetVesselInventoryLocationsRequest
    {
        [DataMember]
        public string LocationName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
