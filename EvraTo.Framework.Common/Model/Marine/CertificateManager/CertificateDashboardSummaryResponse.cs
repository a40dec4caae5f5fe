/*
 * Returns dashboard certificate totals as nullable counts: active, overdue, expiring in 30 days,
 * within survey range, PMS due in the next three months and PMS overdue, plus daughter overdue and
 * expiring counts. It has no per-vessel fields, unlike CertificateDashboardDetailResponse.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class CertificateDashboardSummaryResponse
    {
        [DataMember]
        public int? DaughterExpiringIn30DaysCount { get; set; }
        [DataMember]
        public int? DaughterOverdueCount { get; set; }
        [DataMember]
        public int? ExpiringIn30DaysCount { get; set; }
        [DataMember]
        public int? OverdueCount { get; set; }
        [DataMember]
        public int? PmsCertificateDueInNext3MonthCount { get; set; }
        [DataMember]
        public int? PmsCertificateOverdueCount { get; set; }
        [DataMember]
        public int? TotalActiveCertificateCount { get; set; }
        [DataMember]
        public int? WithinSurveyRangeCount { get; set; }
    }
}
