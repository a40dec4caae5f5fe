/*
 * Describes one row of a crew promotion search: the crew member, current and promotion rank,
 * planning and mobilisation cells, experience counts, status values and review dates. It is a
 * DataContract with no logic, so each value is exactly what the search producer sets. Nullable
 * members let the row report missing values, while the plain bools and NumberOfRecordsPlanned read
 * false and 0 when unset. Names serve as wire names, so similarly named members in other
 * contracts, such as ExcludeCrewRemarks here against ExcludedCrewRemarks elsewhere, do not map
 * onto each other automatically and must be copied by hand.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPromotionSearchResponse
    {
        [DataMember]
        public string CrewInterviewDetailsId { get; set; }
        [DataMember]
        public string Approver { get; set; }
        [DataMember]
        public string ApproverId { get; set; }
        /// <summary>
        /// Counts here are nullable, so null is distinct from a real zero.
        /// </summary>
        [DataMember]
        public int? AttachmentCount { get; set; }
        [DataMember]
        public DateTime? AvailabilityFromDate { get; set; }
        [DataMember]
        public string AvailabilityId { get; set; }
        [DataMember]
        public string CMPCellDesc { get; set; }
        [DataMember]
        public string CMPCellId { get; set; }
        /// <summary>
        /// Nullable decimal; null means no coverage value was supplied.
        /// </summary>
        [DataMember]
        public decimal? CMSCoverage { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string CrewPersonalRankDesc { get; set; }
        [DataMember]
        public string CrewPersonalRankId { get; set; }
        [DataMember]
        public string CrewPersonalRankShortcode { get; set; }
        [DataMember]
        public string CrewServiceId { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        /// <summary>
        /// Experience values are nullable ints, one each for engine, sea time and vessel.
        /// </summary>
        [DataMember]
        public int? EngineExperienceInMonth { get; set; }
        [DataMember]
        public string EngineType { get; set; }
        [DataMember]
        public string EngineTypeDesc { get; set; }
        /// <summary>
        /// Spelled differently from ExcludedCrewRemarks in CrewPromotionDetails, so the two
        /// serialize under different names.
        /// </summary>
        [DataMember]
        public string ExcludeCrewRemarks { get; set; }
        [DataMember]
        public string InitiatedBy { get; set; }
        [DataMember]
        public string InitiatedById { get; set; }
        /// <summary>
        /// Nullable flags, unlike IsEstimated and IsStcwcAvailable below, which are plain bools
        /// defaulting to false.
        /// </summary>
        [DataMember]
        public bool? IsCMSNextRank { get; set; }
        [DataMember]
        public bool? IsCrewExcluded { get; set; }
        [DataMember]
        public bool IsEstimated { get; set; }
        [DataMember]
        public bool IsStcwcAvailable { get; set; }
        [DataMember]
        public DateTime? LastContactedDate { get; set; }
        [DataMember]
        public string LatestPromotionMemoDesc { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public DateTime? NextAssessmentDate { get; set; }
        /// <summary>
        /// Non-nullable, so 0 is sent when the producer leaves it unset.
        /// </summary>
        [DataMember]
        public int NumberOfRecordsPlanned { get; set; }
        [DataMember]
        public int? PASCount { get; set; }
        [DataMember]
        public DateTime? PlannedStartDate { get; set; }
        [DataMember]
        public string PlannedVesselName { get; set; }
        [DataMember]
        public string PlanningCellDesc { get; set; }
        [DataMember]
        public string PlanningCellId { get; set; }
        /// <summary>
        /// Id of the promotion record this row comes from, held as a plain string.
        /// </summary>
        [DataMember]
        public string PromotionDetailId { get; set; }
        [DataMember]
        public int? PromotionMemoCount { get; set; }
        [DataMember]
        public string PromotionRankId { get; set; }
        [DataMember]
        public string PromotionRankName { get; set; }
        [DataMember]
        public string PromotionRankShortcode { get; set; }
        [DataMember]
        public string PromotionRejectReasonDesc { get; set; }
        [DataMember]
        public string PromotionRejectReasonNotes { get; set; }
        /// <summary>
        /// Status colour, description and short code are separate strings with nothing tying them
        /// together.
        /// </summary>
        [DataMember]
        public string PromotionStatusColorCode { get; set; }
        [DataMember]
        public string PromotionStatusDesc { get; set; }
        [DataMember]
        public string PromotionStatusShortCode { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string RankCategoryName { get; set; }
        /// <summary>
        /// Review end and start are separate nullable dates with no ordering check between them.
        /// </summary>
        [DataMember]
        public DateTime? ReviewEndDate { get; set; }
        [DataMember]
        public DateTime? ReviewStartDate { get; set; }
        [DataMember]
        public int? SeaTimeExperienceInMonth { get; set; }
        /// <summary>
        /// Nullable; null when the status has no end date.
        /// </summary>
        [DataMember]
        public DateTime? StatusEndDate { get; set; }
        [DataMember]
        public int? VesselExperienceInMonth { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselTypeDesc { get; set; }
    }
}
