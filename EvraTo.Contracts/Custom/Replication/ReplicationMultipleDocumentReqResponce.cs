/*
 * Returns a single document primary key as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationMultipleDocumentReqResponce
    {
        [DataMember]
        public string DocPrimaryKey { get; set; }
    }
}
