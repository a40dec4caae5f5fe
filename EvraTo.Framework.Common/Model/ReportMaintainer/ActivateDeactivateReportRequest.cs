/*
 * Request data contract carrying a ReportId together with an IsDeleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class ActivateDeactivateReportRequest
    {
        [DataMember]
        public string ReportId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
