/*
 * Carries the severity, type, status, vessel and ImrId string identifiers for a workflow lookup;
 * any of them may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class HazOccWorkflowRequest
    {
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
