/*
 * Request carrying a ComponentId and a VesselInventoryId, both strings, neither checked here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Belvito
{
    [DataContract]
    public class GetServiceHeaderDetailByVivIdRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
    }
}
