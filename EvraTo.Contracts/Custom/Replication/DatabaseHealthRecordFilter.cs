/*
 * Filters health record queries by an optional site, date range and report view. IsLatestReport is
 * a plain bool that defaults to false when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class DatabaseHealthRecordFilter
    {
        [DataMember]
        public int? SiteId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public int? ReportViewId { get; set; }
        [DataMember]
        public bool IsLatestReport { get; set; }
    }
}
