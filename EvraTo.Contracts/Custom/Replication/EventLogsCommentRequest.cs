/*
 * Carries one comment and user id for a list of event log ids at a site. The list can deserialize
 * as null, and SiteId reads as 0 when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class EventLogsCommentRequest
    {
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public List<long> eventLogIds { get; set; }
        [DataMember]
        public string comment { get; set; }
        [DataMember]
        public string userId { get; set; }
    }
}
