/*
 * One report entry inside a group, with its name, RptId, ReportTypeId and navigation target.
 * NavigationParameterJSon is raw text, so this contract neither parses nor checks it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.ReportGroupLightTypes
{
    [DataContract]
    public class Report
    {
        [DataMember]
        public string ReportName { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public string NavigationModuleName { get; set; }
        [DataMember]
        public string NavigationViewName { get; set; }
        [DataMember]
        public string NavigationParameterJSon { get; set; }
        [DataMember]
        public string RptId { get; set; }
    }
}
