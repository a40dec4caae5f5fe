/*
 * Describes one vessel row on the defect dashboard: identity and build date, and defect counts by
 * state. It also holds VOI, GHG and CII rating values with their display colours, and daughter
 * craft counts with the mother or daughter flags. Nested lists break the row down by category,
 * planned site, system area and VOI rating, plus three DefectDetailsCount buckets. Colours arrive
 * as strings with the data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class DefectDashboardResponse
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
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public int? DueCount { get; set; }
        [DataMember]
        public int? OverdueCount { get; set; }
        [DataMember]
        public int? DefectRescheduledCount { get; set; }
        [DataMember]
        public int? OpenDefectCount { get; set; }
        [DataMember]
        public int? ClosedDefectCount { get; set; }
        [DataMember]
        public int? OffHireRequiredCount { get; set; }
        [DataMember]
        public int? OrderCount { get; set; }
        [DataMember]
        public int? PendingCocCount { get; set; }
        [DataMember]
        public int? ApprovedCocCount { get; set; }
        [DataMember]
        public int? VoiRatingValue { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public string VoiRatingImpact { get; set; }
        /// <summary>
        /// A plain int, unlike the nullable counts around it, so an unset value reads as 0 rather
        /// than null.
        /// </summary>
        [DataMember]
        public int ApprovedCocDefectDueIn7DaysCount { get; set; }
        /// <summary>
        /// The rating values use decimal?, which keeps exact decimal digits and is null when not
        /// supplied.
        /// </summary>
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
        [DataMember]
        public int? DaughterOverdueCount { get; set; }
        [DataMember]
        public int? DaughterOpenCount { get; set; }
        [DataMember]
        public int? DaughterDueIn30DaysCount { get; set; }
        [DataMember]
        public int? DaughterCriticalCount { get; set; }
        [DataMember]
        public string AssignedToName { get; set; }
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public int? DaughterCount { get; set; }
        /// <summary>
        /// IsDaugher and IsMother are separate bools with nothing here linking them, so read them
        /// together with DaughterCount and AssignedToId.
        /// </summary>
        [DataMember]
        public bool IsDaugher { get; set; }
        [DataMember]
        public bool IsMother { get; set; }
        /// <summary>
        /// Fully qualified because this file has no using directive for
        /// EvraTo.Contracts.Custom.DefectManager.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.DefectManager.DefectCategory> CategoryDetail { get; set; }
        [DataMember]
        public List<DefectSiteTypeResponse> PlannedForDetail { get; set; }
        [DataMember]
        public List<DefectSystemArea> SystemAreaDetail { get; set; }
        /// <summary>
        /// The same DefectDetailsCount shape is reused for three buckets: open, overdue and due in
        /// thirty days. Each bucket has its own Critical, Total and other counts.
        /// </summary>
        [DataMember]
        public DefectDetailsCount OpenCounts { get; set; }
        [DataMember]
        public DefectDetailsCount OverdueCounts { get; set; }
        [DataMember]
        public DefectDetailsCount DueInThirtyDaysCounts { get; set; }
        [DataMember]
        public List<VOIRatingDetailResponse> VOIRatingDetail { get; set; }
    }
}
