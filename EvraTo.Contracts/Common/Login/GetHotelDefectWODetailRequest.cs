/*
 * Request holding two string identifiers, HdwId and VesselId, and nothing else.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Common.Login
{
    [DataContract]
    public class GetHotelDefectWODetailRequest
    {
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
