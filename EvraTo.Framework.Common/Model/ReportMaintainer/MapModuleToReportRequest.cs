/*
 * Request data contract pairing one ReportId with a list of ModuleIds. The list stays null when it
 * is not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class MapModuleToReportRequest
    {
        [DataMember]
        public string ReportId { get; set; }
        [DataMember]
        public List<string> ModuleIds { get; set; }
    }
}
