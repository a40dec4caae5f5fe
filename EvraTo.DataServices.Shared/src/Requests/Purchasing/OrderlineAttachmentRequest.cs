/*
 * Request contract naming an order by CoyId and OrderNo, with an IsVesselView flag that defaults
 * to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Requests.Purchasing
{
    [DataContract]
    public class OrderlineAttachmentRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsVesselView { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
    }
}
