/*
 * Request data contract carrying a single ReportId, serialized under that name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class GetReportDetailsByIdRequest
    {
        [DataMember]
        public string ReportId { get; set; }
    }
}
