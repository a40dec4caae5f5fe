/*
 * Holds one crew member's promotion case: target rank, review window, status, approver, experience
 * against vessel and engine type, interview result and rejection reason. It is a serializable
 * DataContract with no logic; values are only those the producer sets. Nullable dates and counts
 * mark missing data, while PromotionStatusId is a plain int that reads 0 when left unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPromotionDetails
    {
        [DataMember]
        public string PromotionId { get; set; }
        [DataMember]
        public string PromotionRankId { get; set; }
        [DataMember]
        public string PromotionRankDescription { get; set; }
        /// <summary>
        /// Review start and end are separate nullable dates; nothing checks that the start precedes
        /// the end.
        /// </summary>
        [DataMember]
        public DateTime? ReviewStartDate { get; set; }
        [DataMember]
        public DateTime? ReviewEndDate { get; set; }
        /// <summary>
        /// The id comes with a description and a colour code as separate strings, with nothing
        /// tying them together.
        /// </summary>
        [DataMember]
        public int PromotionStatusId { get; set; }
        [DataMember]
        public string PromotionStatusDescription { get; set; }
        [DataMember]
        public string PromotionStatusColorCode { get; set; }
        [DataMember]
        public string ApproverId { get; set; }
        [DataMember]
        public string ApproverName { get; set; }
        [DataMember]
        public DateTime? ApprovalDate { get; set; }
        /// <summary>
        /// Nullable, so null means the availability was not recorded rather than false.
        /// </summary>
        [DataMember]
        public bool? STCWAvailable { get; set; }
        [DataMember]
        public int? SeaTimeExperience { get; set; }
        /// <summary>
        /// Vessel type is sent as a code, a short code, a description and an experience count; the
        /// engine type fields below follow the same four-part shape.
        /// </summary>
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselTypeShortcode { get; set; }
        [DataMember]
        public string VesselTypeDesc { get; set; }
        [DataMember]
        public int? VesselTypeExperience { get; set; }
        [DataMember]
        public string EngineType { get; set; }
        [DataMember]
        public string EngineTypeShortcode { get; set; }
        [DataMember]
        public string EngineTypeDesc { get; set; }
        [DataMember]
        public int? EngineTypeExperience { get; set; }
        [DataMember]
        public string CRIId { get; set; }
        [DataMember]
        public string CRIInterviewer { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string InitiatedById { get; set; }
        [DataMember]
        public string InitiatedByName { get; set; }
        [DataMember]
        public DateTime? InitiatedDate { get; set; }
        [DataMember]
        public DateTime? NextAssessmentDate { get; set; }
        [DataMember]
        public string ExcludedCrewRemarks { get; set; }
        /// <summary>
        /// Nullable inclusion flag; the request type CrewPromotionExcludeIncludeRequest sets
        /// inclusion through a plain bool instead.
        /// </summary>
        [DataMember]
        public bool? IsCrewIncluded { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewRankId { get; set; }
        [DataMember]
        public string CrewRankDesc { get; set; }
        [DataMember]
        public DateTime? IntervieweDate { get; set; }
        [DataMember]
        public string CrewInterviewOutcome { get; set; }
        /// <summary>
        /// Nested object serialized inside this one; it stays null unless the producer sets it, so
        /// readers must check before use.
        /// </summary>
        [DataMember]
        public CrewInterviewDetail CrewInterviewDetail { get; set; }
        /// <summary>
        /// Reason id and free-text notes are independent; either can be present without the other.
        /// </summary>
        [DataMember]
        public int? PromotionRejectReasonId { get; set; }
        [DataMember]
        public string PromotionRejectReasonNotes { get; set; }
    }
}
