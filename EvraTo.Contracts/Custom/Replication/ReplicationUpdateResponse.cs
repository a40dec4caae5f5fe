using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Replication;

namespace EvraTo.Contracts.Custom.Replication
{
    /// <summary>
    /// The answer to a replication change: its status, a message for the user and the result.
    /// </summary>
    [DataContract]
    public class ReplicationUpdateResponse<T>
    {
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public T Result { get; set; }
    }
}
