/*
 * Outcome of a save: IsSuccess is false when absent, and ErrorMessage carries the reason text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationSaveResponse
    {
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public bool IsSuccess { get; set; }
    }
}
