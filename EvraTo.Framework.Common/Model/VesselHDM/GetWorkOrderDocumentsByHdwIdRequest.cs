/*
 * Pairs a VesselId with a WorkOrderId string for a documents lookup request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class GetWorkOrderDocumentsByHdwIdRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
