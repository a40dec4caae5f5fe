/*
 * Pairs a WorkOrderId with a VesselId as two plain strings in one request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class CheckWorkOrderHasActiveDeleteRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
