/*
 * Identifies one record's history by primary key, site and table. Both ids default to 0 when
 * omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class FailedRecordsHistoryRequest
    {
        [DataMember]
        public string Primarykey { get; set; }
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public int TableId { get; set; }
    }
}
