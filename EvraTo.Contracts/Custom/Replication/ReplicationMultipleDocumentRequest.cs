/*
 * Batch form of a document request: a list of primary keys, each a string, for one vessel and one
 * user.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationMultipleDocumentRequest
    {
        [DataMember]
        public List<string> DocPrimaryKey { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
