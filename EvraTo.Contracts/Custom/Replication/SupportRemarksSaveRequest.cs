/*
 * Remark text to save for a site and support issue; the three ids are plain ints, so omitted ones
 * arrive as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class SupportRemarksSaveRequest
    {
        [DataMember]
        public string SupportRemarks { get; set; }
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public int SupportIssueId { get; set; }
        [DataMember]
        public int SupportIssueTypeId { get; set; }
    }
}
