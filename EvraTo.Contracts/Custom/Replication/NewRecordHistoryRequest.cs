/*
 * Search criteria for new record history: an optional site, date range and table, plus unique
 * identifier and primary key text, each of which can be left null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class NewRecordHistoryRequest
    {
        [DataMember]
        public int? SiteId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public int? TableId { get; set; }
        [DataMember]
        public string UniqueIdentifierValue { get; set; }
        [DataMember]
        public string PrimaryKeyValues { get; set; }
    }
}
