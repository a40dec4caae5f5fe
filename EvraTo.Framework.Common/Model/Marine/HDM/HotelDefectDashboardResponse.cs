/*
 * Serializable per-vessel dashboard row: a vessel identity and rating display block, followed by
 * hotel defect counters and the time those counters were last updated. Its members from VesselId
 * through PLKIDRecordType match those in VesselDischargeResponse.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HDM
{
    [DataContract]
    public class HotelDefectDashboardResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public bool? IsNextPositionAvailable { get; set; }
        /// <summary>
        /// Rating values use nullable types, so an absent rating stays null rather than 0.
        /// </summary>
        [DataMember]
        public int? VoiRatingValue { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public string VoiRatingImpact { get; set; }
        [DataMember]
        public decimal? RightShipValue { get; set; }
        [DataMember]
        public string GHGRating { get; set; }
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        [DataMember]
        public decimal? CIIRatingValue { get; set; }
        [DataMember]
        public string CIIRatingGrade { get; set; }
        [DataMember]
        public string CIIRatingColor { get; set; }
        [DataMember]
        public decimal? CIIAttainedValue { get; set; }
        [DataMember]
        public string PLKIDRecordType { get; set; }
        /// <summary>
        /// Every counter here is a nullable int, so a missing count stays null and is distinct from
        /// zero.
        /// </summary>
        [DataMember]
        public int? DueCount { get; set; }
        [DataMember]
        public int? OverdueCount { get; set; }
        [DataMember]
        public int? CriticalDefectCount { get; set; }
        [DataMember]
        public int? TemporaryFixOpenDefectCount { get; set; }
        [DataMember]
        public int? OfficeApprovalCount { get; set; }
        [DataMember]
        public int? VesselApprovalCount { get; set; }
        [DataMember]
        public int? CalendarJobsRescheduleCount { get; set; }
        /// <summary>
        /// Nullable, so it stays null when no update time is supplied.
        /// </summary>
        [DataMember]
        public DateTime? CounterLastUpdatedDate { get; set; }
    }
}
