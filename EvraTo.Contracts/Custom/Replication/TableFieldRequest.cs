/*
 * Identifies a table by id and name plus an int fieldStatus; the ints are 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class TableFieldRequest
    {
        [DataMember]
        public int fieldStatus { get; set; }
        [DataMember]
        public int tableId { get; set; }
        [DataMember]
        public string tableName { get; set; }
    }
}
