/*
 * One vessel's row on a job safety analysis dashboard: vessel details, residual risk counts,
 * several ratings with values and display colours, and nullable counts per record state plus work
 * order counts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class JobSafetyAnalysisDashboardResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// The counts are nullable, so null means not supplied rather than zero.
        /// </summary>
        [DataMember]
        public int? ResidualRiskLowCount { get; set; }
        [DataMember]
        public int? ResidualRiskMediumAndHighCount { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public int? VoiRatingValue { get; set; }
        /// <summary>
        /// Colours are plain strings, and the contract does not check their format.
        /// </summary>
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public string VoiRatingImpact { get; set; }
        /// <summary>
        /// The rating members are independent. Nothing here derives a grade or colour from a
        /// numeric value; for example, CIIRatingValue does not set CIIRatingGrade.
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
        /// <summary>
        /// The per-state counts stand alone, and the class does not check that they sum to any
        /// total.
        /// </summary>
        [DataMember]
        public int? OpenCount { get; set; }
        [DataMember]
        public int? PendingOfficeApprovalCount { get; set; }
        [DataMember]
        public int? ReOpenedCount { get; set; }
        [DataMember]
        public int? ReducedRiskCount { get; set; }
        [DataMember]
        public int? PendingApprovalCount { get; set; }
        [DataMember]
        public int? CompletedCount { get; set; }
        [DataMember]
        public int? OverdueForClosureCount { get; set; }
        [DataMember]
        public int? PendingWorkOrderWithRequiredJSACount { get; set; }
        [DataMember]
        public int? WorkOrderWithRequiredJSALinkedCount { get; set; }
    }
}
