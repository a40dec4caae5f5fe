/*
 * Describes one vessel's row on a certificate dashboard as a data contract. It carries the
 * vessel's identity, description and built date, the assignee, CII, GHG, RightShip and VOI ratings
 * with display colours, and mother and daughter flags. Its many certificate counts are split by
 * kind: mandatory, non-mandatory, stop sailing, stop trading, PMS and daughter vessels. They are
 * also split by state: overdue, expiring in 30 days, within survey range, deactivated, deleted,
 * incomplete, missing attachment, pending import and linked orders.
 * CertificateDashboardSummaryResponse carries a shorter set of such counts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class CertificateDashboardDetailResponse
    {
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public string AssignedToName { get; set; }
        /// <summary>
        /// Every count here is a nullable int, so null marks a count the sender did not fill, as
        /// distinct from a true zero. Code that sums or compares them must handle null explicitly.
        /// </summary>
        [DataMember]
        public int? AttachmentMissingCertificateCount { get; set; }
        [DataMember]
        public decimal? CIIAttainedValue { get; set; }
        [DataMember]
        public string CIIRatingColor { get; set; }
        [DataMember]
        public string CIIRatingGrade { get; set; }
        [DataMember]
        public decimal? CIIRatingValue { get; set; }
        [DataMember]
        public int? DaughterCount { get; set; }
        /// <summary>
        /// The daughter counts are a separate pair from the vessel's own counts and are read
        /// alongside DaughterCount, IsDaugher and IsMother.
        /// </summary>
        [DataMember]
        public int? DaughterVesselExpiringIn30DaysCount { get; set; }
        [DataMember]
        public int? DaughterVesselOverdueCount { get; set; }
        [DataMember]
        public int? DeactivatedCertificateCount { get; set; }
        [DataMember]
        public int? DeletedCertificateCount { get; set; }
        [DataMember]
        public string GHGRating { get; set; }
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        [DataMember]
        public int? IncompleteCertificateCount { get; set; }
        [DataMember]
        public bool IsDaugher { get; set; }
        [DataMember]
        public bool IsMother { get; set; }
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public int? LinkedOrderedCount { get; set; }
        [DataMember]
        public int? LinkedPendingOrderCount { get; set; }
        /// <summary>
        /// The Mandatory and NonMandatory groups each give overdue, expiring in 30 days and within
        /// survey range counts. Only NonMandatory has its own deactivated and deleted counts, which
        /// sit beside the general DeactivatedCertificateCount and DeletedCertificateCount.
        /// </summary>
        [DataMember]
        public int? MandatoryExpiringIn30DaysCount { get; set; }
        [DataMember]
        public int? MandatoryOverdueCount { get; set; }
        [DataMember]
        public int? MandatoryWithinSurveyRangeCount { get; set; }
        [DataMember]
        public int? NonMandatoryDeactivatedCertificateCount { get; set; }
        [DataMember]
        public int? NonMandatoryDeletedCertificateCount { get; set; }
        [DataMember]
        public int? NonMandatoryExpiringIn30DaysCount { get; set; }
        [DataMember]
        public int? NonMandatoryOverdueCount { get; set; }
        [DataMember]
        public int? NonMandatoryWithinSurveyRangeCount { get; set; }
        /// <summary>
        /// Spelled PLKIDRecordType here, while InspectionManagerDashboardResponse uses
        /// PLK_ID_RecordType. Because data members serialize under the property name, the two
        /// appear under different keys.
        /// </summary>
        [DataMember]
        public string PLKIDRecordType { get; set; }
        [DataMember]
        public int? PendingtoImportCertificateCount { get; set; }
        [DataMember]
        public int? PmsCertificateDueInNext3MonthCount { get; set; }
        [DataMember]
        public int? PmsCertificateOverdueCount { get; set; }
        [DataMember]
        public decimal? RightShipValue { get; set; }
        [DataMember]
        public int? StopSailingExpiringIn30DaysCount { get; set; }
        [DataMember]
        public int? StopSailingOverdueCount { get; set; }
        [DataMember]
        public int? StopSailingWithinSurveyRangeCount { get; set; }
        [DataMember]
        public int? StopTradingExpiringIn30DaysCount { get; set; }
        [DataMember]
        public int? StopTradingOverdueCount { get; set; }
        [DataMember]
        public int? StopTradingWithinSurveyRangeCount { get; set; }
        [DataMember]
        public int? TotalActiveCertificateCount { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public string VoiRatingImpact { get; set; }
        [DataMember]
        public int? VoiRatingValue { get; set; }
    }
}
