/*
 * Pairs a table's integer id with its name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class TableDetail
    {
        [DataMember]
        public int TableId { get; set; }
        [DataMember]
        public string TableName { get; set; }
    }
}
