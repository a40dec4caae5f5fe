/*
 * Rejects landing basket items and order lines for one vessel, with a reason id and reason text.
 * Both lists reuse LandingBasketItemResponse and arrive as null when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingBasket
{
    [DataContract]
    public class RejectLandingRequest
    {
        [DataMember]
        public List<LandingBasketItemResponse> LandingBasketItems { get; set; }
        [DataMember]
        public List<LandingBasketItemResponse> OrderLines { get; set; }
        [DataMember]
        public string MlaIdRejectReason { get; set; }
        [DataMember]
        public string RejectReason { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
