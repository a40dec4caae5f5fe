/*
 * Carries one vessel's dashboard figures: counts of records per stage, escalation and stakeholder
 * counts, and several ratings with display colors. The counts are plain ints, so a count that was
 * not sent cannot be told apart from a real zero. Ratings come as numeric values plus grade and
 * color strings, and none of them is computed here.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class ManagementOfChangeDashboardResponse
    {
        [DataMember]
        public int ApprovalPendingCount { get; set; }
        [DataMember]
        public int ApprovedEscalationsCount { get; set; }
        [DataMember]
        public int CompletedCount { get; set; }
        [DataMember]
        public int ExpiredPermitCount { get; set; }
        [DataMember]
        public int FinalApprovalPendingCount { get; set; }
        [DataMember]
        public int InProgressCount { get; set; }
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public int OpenEscalationsCount { get; set; }
        [DataMember]
        public int PermanentClosedCount { get; set; }
        [DataMember]
        public int ReadyCount { get; set; }
        [DataMember]
        public int RequestForChangeCount { get; set; }
        [DataMember]
        public int TemporaryClosedCount { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// CIIAttainedValue and CIIRatingValue are separate nullable decimals; this class does not
        /// derive CIIRatingGrade or CIIRatingColor from them.
        /// </summary>
        [DataMember]
        public decimal? CIIAttainedValue { get; set; }
        [DataMember]
        public string CIIRatingColor { get; set; }
        [DataMember]
        public string CIIRatingGrade { get; set; }
        [DataMember]
        public decimal? CIIRatingValue { get; set; }
        /// <summary>
        /// GHGRating has its own background and font colors as strings, kept apart from the CII
        /// color.
        /// </summary>
        [DataMember]
        public string GHGRating { get; set; }
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        [DataMember]
        public string PLKIDRecordType { get; set; }
        [DataMember]
        public decimal? RightShipValue { get; set; }
        [DataMember]
        public int StakeholderPendingCount { get; set; }
        [DataMember]
        public int StakeholderReviewedCount { get; set; }
        /// <summary>
        /// VoiRatingValue is a nullable int, unlike the decimal CII and RightShip values.
        /// </summary>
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
