/*
 * Identifies a hotel defect record by HdwId and carries a comment for its deletion or rejection.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class DeleteRejectHotelDefect
    {
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string Comment { get; set; }
    }
}
