/*
 * Carries the same ComponentId, AccessToken, BaseUrl and VesselId members as BelvitoApiRequest,
 * without its order, product and category fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Belvito
{
    [DataContract]
    public class MarketplaceApiRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string AccessToken { get; set; }
        [DataMember]
        public string BaseUrl { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
