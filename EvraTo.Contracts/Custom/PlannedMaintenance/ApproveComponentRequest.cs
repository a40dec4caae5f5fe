/*
 * Sends a decision on a component: the component id, the requested status as free text and a
 * comment.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ApproveComponentRequest
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string RequestStatus { get; set; }
    }
}
