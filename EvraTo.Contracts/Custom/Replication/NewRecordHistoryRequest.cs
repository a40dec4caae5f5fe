using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class NewRecordHistoryRequest
    {
        [DataMember]
        public Nullable<int> SiteId { get; set; }
        [DataMember]
        public Nullable<DateTime> FromDate { get; set; }
        [DataMember]
        public Nullable<DateTime> ToDate { get; set; }
        [DataMember]
        public Nullable<int> TableId { get; set; }
        [DataMember]
        public string UniqueIdentifierValue { get; set; }
        [DataMember]
        public string PrimaryKeyValues { get; set; }
    }
}
