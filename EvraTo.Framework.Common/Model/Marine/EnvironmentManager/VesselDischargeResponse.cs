/*
 * Serializable per-vessel environmental summary: vessel identity and rating display values,
 * discharge counts by waste type, emission and EEOI figures, tank percentages, plus lists of
 * logbook statistics and SEEMP detail rows. The vessel identity and rating members, VesselName
 * through PLKIDRecordType, repeat those of HotelDefectDashboardResponse with the same types. All
 * members are DataMembers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;

namespace EvraTo.Framework.Common.Model.Marine.EnvironmentManager
{
    [DataContract]
    public class VesselDischargeResponse
    {
        /// <summary>
        /// Qualified in full because its element type's VesselDashboard namespace is not imported
        /// here; the list stays null unless filled.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.VesselDashboard.EnvironmentLogbookStatisticResponse> LogbookDetail { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public bool? IsNextPositionAvailable { get; set; }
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
        /// Discharge counts are nullable, so null marks a count that was not supplied, distinct
        /// from zero.
        /// </summary>
        [DataMember]
        public int? GarbageDischargeCount { get; set; }
        [DataMember]
        public int? SewageDischargeCount { get; set; }
        [DataMember]
        public int? CargoDischargeCount { get; set; }
        [DataMember]
        public int? SludgeDischargeCount { get; set; }
        [DataMember]
        public int? OilyDischargeCount { get; set; }
        [DataMember]
        public int? OzoneWasteDischargeCount { get; set; }
        /// <summary>
        /// EEOI and the four emission values are non-nullable, so when unset they read as 0 and
        /// cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public decimal EEOI { get; set; }
        [DataMember]
        public float CoEmission { get; set; }
        [DataMember]
        public float NoEmission { get; set; }
        [DataMember]
        public float SoEmission { get; set; }
        [DataMember]
        public float PMEmission { get; set; }
        /// <summary>
        /// These two counts are plain ints and likewise default to 0.
        /// </summary>
        [DataMember]
        public int AdvancedNotificationCount { get; set; }
        [DataMember]
        public int InadequaciesCount { get; set; }
        /// <summary>
        /// The four percentage members are nullable floats, so a missing percentage stays null
        /// rather than 0.
        /// </summary>
        [DataMember]
        public float? BilgePercent { get; set; }
        [DataMember]
        public float? SludgePercent { get; set; }
        [DataMember]
        public float? SlopPercent { get; set; }
        [DataMember]
        public float? SewagePercent { get; set; }
        /// <summary>
        /// SEEMPDetailResponse comes from the imported SEEMP contracts namespace; this list is also
        /// null until assigned.
        /// </summary>
        [DataMember]
        public List<SEEMPDetailResponse> SeempHeaderDetail { get; set; }
    }
}
