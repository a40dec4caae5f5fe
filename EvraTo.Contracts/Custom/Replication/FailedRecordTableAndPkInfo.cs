/*
 * Pairs a table id with one primary key string for a failed record.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class FailedRecordTableAndPkInfo
    {
        [DataMember]
        public string PrimaryKey { get; set; }
        [DataMember]
        public int TableId { get; set; }
    }
}
