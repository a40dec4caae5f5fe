/*
 * Identifies a general-ledger report definition header by RdhId, links it to ChartHeaderId and
 * RdmId, and carries its title, description and type as text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class GeneralLedgerReportDefinitionHeaderMain
    {
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string RdhId { get; set; }
        [DataMember]
        public string RdmId { get; set; }
        [DataMember]
        public string ReportDescription { get; set; }
        [DataMember]
        public string ReportTitle { get; set; }
        [DataMember]
        public string ReportType { get; set; }
    }
}
