/*
 * Paged request that filters HOB reports by HobGroupIds, ReportStatusIds and HobReportId. The
 * plural id members are single strings, and IncludeInactiveReport is false unless sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HobGroupReportsDetailsRequest
    {
        [DataMember]
        public bool IncludeInactiveReport { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public string ReportStatusIds { get; set; }
        [DataMember]
        public string HobGroupIds { get; set; }
        [DataMember]
        public string HobReportId { get; set; }
    }
}
