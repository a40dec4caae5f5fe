/*
 * Describes one chart report header by RmhId and RmhChartId, with its title, description,
 * RmhRepType and an RdmId, all as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ReportDefinitionMasterChartMain
    {
        [DataMember]
        public string RdmId { get; set; }
        [DataMember]
        public string RmhChartId { get; set; }
        [DataMember]
        public string RmhDesc { get; set; }
        [DataMember]
        public string RmhId { get; set; }
        [DataMember]
        public string RmhReportTitle { get; set; }
        [DataMember]
        public string RmhRepType { get; set; }
    }
}
