/*
 * Request data contract whose only member is a ReportId string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class GetMappedModuleForReportRequest
    {
        [DataMember]
        public string ReportId { get; set; }
    }
}
