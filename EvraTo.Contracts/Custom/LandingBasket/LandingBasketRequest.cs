/*
 * Selects landing basket entries for one vessel, narrowed by landing form type, basket source,
 * reason and source. Each filter is a string that arrives as null when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingBasket
{
    [DataContract]
    public class LandingBasketRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LandingFormTypeId { get; set; }
        [DataMember]
        public string LandingBasketSourceId { get; set; }
        [DataMember]
        public string MlaIdReason { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
    }
}
