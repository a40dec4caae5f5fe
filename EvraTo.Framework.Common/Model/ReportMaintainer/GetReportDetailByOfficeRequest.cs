/*
 * Request data contract pairing an OfficeId with a ReportType. An omitted ReportType deserializes
 * as the enum's zero value.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class GetReportDetailByOfficeRequest
    {
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public ReportType ReportType { get; set; }
    }
}
