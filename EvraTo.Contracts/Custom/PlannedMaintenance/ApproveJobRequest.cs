/*
 * Has the same shape as ApproveComponentRequest, but targets a job by JobId instead of a
 * component.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ApproveJobRequest
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string RequestStatus { get; set; }
    }
}
