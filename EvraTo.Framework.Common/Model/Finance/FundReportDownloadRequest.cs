/*
 * Asks for a fund report download by FrdId and EttId, with a report type string and an IsNOI flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReportDownloadRequest
    {
        [DataMember]
        public string FrdId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string ReportType { get; set; }
        [DataMember]
        public bool IsNOI { get; set; }
    }
}
