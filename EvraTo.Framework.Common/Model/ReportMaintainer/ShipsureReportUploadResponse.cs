/*
 * Response data contract stating whether the primary report was uploaded, with PrimaryReportError
 * holding the error text for that upload.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class ShipsureReportUploadResponse
    {
        [DataMember]
        public bool IsPrimaryReportUploaded { get; set; }
        [DataMember]
        public string PrimaryReportError { get; set; }
    }
}
