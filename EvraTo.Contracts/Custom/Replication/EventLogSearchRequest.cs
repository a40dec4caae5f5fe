/*
 * Search criteria for event logs: description text, a site, a log date range, a received date
 * range, and a nullable Status whose null is a third state beside true and false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class EventLogSearchRequest
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public int? SiteId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public bool? Status { get; set; }
        [DataMember]
        public DateTime? ReceivedFromDate { get; set; }
        [DataMember]
        public DateTime? ReceivedToDate { get; set; }
    }
}
