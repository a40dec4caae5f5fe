/*
 * Looks up one detail record by HdwId, scoped to a vessel by VesselId. Both are strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectRWDDetailByIdRequest
    {
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
