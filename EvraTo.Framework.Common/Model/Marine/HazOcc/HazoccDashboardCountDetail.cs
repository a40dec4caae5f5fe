using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    /// <summary>
    /// One counted row of the hazardous occurrence dashboard: a classification, severity or report
    /// type with the number of reports under it.
    /// </summary>
    [DataContract]
    public class HazoccDashboardCountDetail
    {
        [DataMember]
        public string ImcId { get; set; }
        [DataMember]
        public string ClassificationIds { get; set; }
        [DataMember]
        public string Classification { get; set; }
        [DataMember]
        public string ClassificationShortCode { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string Severity { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public string ReportType { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public int SortOrder { get; set; }
    }
}
