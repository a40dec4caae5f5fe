/*
 * Asks about one document by primary key for a vessel and a user; all three values travel as
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationDocumentRequest
    {
        [DataMember]
        public string DocPrimaryKey { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
