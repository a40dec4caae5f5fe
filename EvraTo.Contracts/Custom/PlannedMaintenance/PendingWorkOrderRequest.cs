/*
 * Serializable request keyed by job, request, source type, vessel and work-order ids. All of them
 * are strings that stay null when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PendingWorkOrderRequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
