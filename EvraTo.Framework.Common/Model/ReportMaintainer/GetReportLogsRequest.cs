/*
 * Request data contract holding just one ReportId for the call.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class GetReportLogsRequest
    {
        [DataMember]
        public string ReportId { get; set; }
    }
}
