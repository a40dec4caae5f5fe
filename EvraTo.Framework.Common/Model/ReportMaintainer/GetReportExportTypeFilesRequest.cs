/*
 * Request data contract whose only member is a ReportId string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class GetReportExportTypeFilesRequest
    {
        [DataMember]
        public string ReportId { get; set; }
    }
}
