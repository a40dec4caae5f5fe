/*
 * Per-vessel dashboard contract for hazardous occurrences. It gathers vessel identity, rating
 * values with their display colours, incident counts and hours, the management period, mother and
 * daughter flags and counts, and lists of HazoccDashboardCountDetail rows. Every public property
 * is a DataMember, so all of them travel when the object is serialized. Nullable members such as
 * the ratings and management dates stay null when no value is set. Plain int, decimal and bool
 * members default to 0 or false, so a zero count cannot be told apart from an unset one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class HazoccDashboardResponse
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
        /// <summary>
        /// Nullable, so a vessel without a VoiRatingValue sends null rather than 0. VoiRatingColor,
        /// VoiRatingId and VoiRatingImpact are separate strings sent alongside it.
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
        /// <summary>
        /// GHGRating is paired with the two colour strings that follow, so its display colours
        /// travel in the same response.
        /// </summary>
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
        /// LtifCount, TrcfCount and MexpHrs are decimals while the other counts are ints, so only
        /// these three can carry fractional values.
        /// </summary>
        [DataMember]
        public decimal LtifCount { get; set; }
        [DataMember]
        public decimal TrcfCount { get; set; }
        [DataMember]
        public decimal MexpHrs { get; set; }
        [DataMember]
        public int NearMissCount { get; set; }
        [DataMember]
        public int UnsafeActCount { get; set; }
        [DataMember]
        public int SafeActConditionCount { get; set; }
        [DataMember]
        public int MyReviewsCount { get; set; }
        /// <summary>
        /// IncidentMonthSummary comes from the shared Vessel contracts namespace imported above.
        /// These three summaries stay null unless they are assigned.
        /// </summary>
        [DataMember]
        public IncidentMonthSummary NearMissSummary { get; set; }
        [DataMember]
        public IncidentMonthSummary UnSafeSummary { get; set; }
        [DataMember]
        public IncidentMonthSummary SafeSummary { get; set; }
        [DataMember]
        public int LtiCount { get; set; }
        [DataMember]
        public int TrcCount { get; set; }
        [DataMember]
        public int UnSafeCondtionCount { get; set; }
        [DataMember]
        public int OpenItemsCount { get; set; }
        [DataMember]
        public int CrewFatalityMedicalCount { get; set; }
        [DataMember]
        public decimal PassengerMexpHrs { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public bool HasVesselLeftManagement { get; set; }
        [DataMember]
        public int PendingActionsCount { get; set; }
        [DataMember]
        public string AssignedToName { get; set; }
        [DataMember]
        public string AssignedToId { get; set; }
        /// <summary>
        /// The daughter counts are nullable and sit beside the IsDaugher and IsMother flags.
        /// Nothing here ties the counts to the flags.
        /// </summary>
        [DataMember]
        public int? DaughterCount { get; set; }
        [DataMember]
        public bool IsDaugher { get; set; }
        [DataMember]
        public bool IsMother { get; set; }
        [DataMember]
        public int? DaughterVesselOpenReportsCount { get; set; }
        [DataMember]
        public int? DaughterVesselOfficeRevCount { get; set; }
        [DataMember]
        public int? DaughterVesselOpenActionsCount { get; set; }
        /// <summary>
        /// Each list holds HazoccDashboardCountDetail rows. A list that is never assigned stays
        /// null rather than empty, so consumers must check for null before enumerating it.
        /// </summary>
        [DataMember]
        public List<HazoccDashboardCountDetail> ThirdPartyAccidentList { get; set; }
        [DataMember]
        public List<HazoccDashboardCountDetail> PassengerAccidentList { get; set; }
        [DataMember]
        public List<HazoccDashboardCountDetail> OpenAccidentDetails { get; set; }
        [DataMember]
        public List<HazoccDashboardCountDetail> OpenIncidentDetails { get; set; }
        [DataMember]
        public List<HazoccDashboardCountDetail> EnvironmentalIncidents { get; set; }
        [DataMember]
        public List<HazoccDashboardCountDetail> IllnessClassificationDetail { get; set; }
    }
}
