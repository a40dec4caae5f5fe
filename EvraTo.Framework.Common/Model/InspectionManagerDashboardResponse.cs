/*
 * Describes one vessel's row on an inspection dashboard as a data contract. It holds the vessel's
 * identity, description and built date, and the person the row is assigned to. It also holds CII,
 * GHG, RightShip and VOI rating values with their display colours, mother and daughter flags and
 * counts, and three nested detail objects for inspection, finding and statistic figures. Every
 * property is a data member, so all of them travel when the object is serialized.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class InspectionManagerDashboardResponse
    {
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public string AssignedToName { get; set; }
        [DataMember]
        public decimal? CIIAttainedValue { get; set; }
        [DataMember]
        public string CIIRatingColor { get; set; }
        [DataMember]
        public string CIIRatingGrade { get; set; }
        [DataMember]
        public decimal? CIIRatingValue { get; set; }
        /// <summary>
        /// Nullable, so a missing count arrives as null rather than zero. DaughterDueCount below is
        /// not nullable and reads 0 when no value is set.
        /// </summary>
        [DataMember]
        public int? DaughterCount { get; set; }
        [DataMember]
        public int DaughterDueCount { get; set; }
        [DataMember]
        public string GHGRating { get; set; }
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        /// <summary>
        /// The three nested detail objects are serialized with the row and are null until assigned,
        /// so readers must check them before use.
        /// </summary>
        [DataMember]
        public InspectionDashboardDetail InspectionDetail { get; set; }
        [DataMember]
        public InspectionDashboardFindingDetail InspectionFindingDetail { get; set; }
        [DataMember]
        public InspectionDashboardStatisticDetail InspectionStatisticDetail { get; set; }
        [DataMember]
        public bool IsDaugher { get; set; }
        [DataMember]
        public bool IsMother { get; set; }
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public string PLK_ID_RecordType { get; set; }
        [DataMember]
        public decimal? RightShipValue { get; set; }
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
