/*
 * Request to copy a report definition, identified by header id and report type, from a source
 * chart to a destination chart under a new description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CopyReportDefinitionRequest
    {
        [DataMember]
        public string NewReportDesc { get; set; }
        [DataMember]
        public string ReportType { get; set; }
        [DataMember]
        public string DestinationChartId { get; set; }
        [DataMember]
        public string ReportHeaderId { get; set; }
        [DataMember]
        public string SourceChartName { get; set; }
        [DataMember]
        public string DestinationChartName { get; set; }
    }
}
