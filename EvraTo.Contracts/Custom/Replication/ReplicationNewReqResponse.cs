/*
 * Validation result for a new request: a message, a nullable success flag, and the nullable id of
 * the request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationNewReqResponse
    {
        [DataMember]
        public string ValidationMessage { get; set; }
        [DataMember]
        public bool? ValidationSuccess { get; set; }
        [DataMember]
        public int? RequestId { get; set; }
    }
}
