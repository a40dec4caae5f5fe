/*
 * Pairs a VesId with a VivId, two plain strings carried in one serialized request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetInventoryAttributesRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VivId { get; set; }
    }
}
