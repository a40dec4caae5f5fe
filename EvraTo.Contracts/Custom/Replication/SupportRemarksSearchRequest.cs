/*
 * Filter for support remarks by company, site, issue, issue type, category, resolution state and
 * date range; every criterion is nullable or a string, so any left null places no value in the
 * request.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class SupportRemarksSearchRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public int? SiteId { get; set; }
        [DataMember]
        public int? SupportIssueId { get; set; }
        [DataMember]
        public int? SupportIssueTypeId { get; set; }
        [DataMember]
        public int? IssueCategoryId { get; set; }
        [DataMember]
        public bool? IsResolved { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
