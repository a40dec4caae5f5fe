/*
 * Request data contract carrying a single ReportId, serialized under that same name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class GetReportParameterDetailsByReportIdRequest
    {
        [DataMember]
        public string ReportId { get; set; }
    }
}
