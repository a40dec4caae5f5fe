/*
 * Names one conflict by a primary key values string, a site id and a table id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ManualConflictRequest
    {
        [DataMember]
        public string PrimaryKeyValues { get; set; }
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public int TableId { get; set; }
    }
}
