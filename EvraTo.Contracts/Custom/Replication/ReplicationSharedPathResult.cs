/*
 * Pairs a shared path with a type label describing it, both as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationSharedPathResult
    {
        [DataMember]
        public string PathType { get; set; }
        [DataMember]
        public string SharedPath { get; set; }
    }
}
