/*
 * Describes one onboard appraisal as a data contract, holding the vessel, the appraiser and the
 * appraisee ranks, the status, the review details and the service dates. It also carries six
 * per-rating counts. Each rank and status appears as an id plus a description and short code, and
 * nothing here keeps those in step.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewOnboardAppraisalDetail
    {
        /// <summary>
        /// Members map to the wire by their exact property spelling, so renaming any of them, this
        /// one included, breaks existing clients.
        /// </summary>
        [DataMember]
        public string CrewOnboradAppraisalId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AppraiserId { get; set; }
        [DataMember]
        public string AppraiserFirstName { get; set; }
        [DataMember]
        public string AppraiserMiddelName { get; set; }
        [DataMember]
        public string AppraiserLastName { get; set; }
        [DataMember]
        public string AppraiserRankId { get; set; }
        [DataMember]
        public string AppraiserRankDescription { get; set; }
        [DataMember]
        public string AppraiserRankShortCode { get; set; }
        [DataMember]
        public string AppraiseeRankId { get; set; }
        [DataMember]
        public string AppraiseeRankDescription { get; set; }
        [DataMember]
        public string AppraiseeRankShortCode { get; set; }
        [DataMember]
        public string AppraisalStatusId { get; set; }
        [DataMember]
        public string AppraisalStatus { get; set; }
        [DataMember]
        public string AppraisalStatusShortCode { get; set; }
        [DataMember]
        public string AppraisalReasonDescription { get; set; }
        [DataMember]
        public string AppraisalType { get; set; }
        /// <summary>
        /// All the dates are nullable and nothing here checks their order. For example, an EndDate
        /// before StartDate is carried as given.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public DateTime? ReviewedOnDate { get; set; }
        [DataMember]
        public string ReviewedBy { get; set; }
        [DataMember]
        public string ReviewerComments { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public string SetId { get; set; }
        /// <summary>
        /// Nullable enum, so null means no source type was given, which stays distinct from the
        /// enum's zero-valued member.
        /// </summary>
        [DataMember]
        public ApparisalSourceType? ApparisalSourceType { get; set; }
        /// <summary>
        /// Three states: true, false, or null when no preference was recorded.
        /// </summary>
        [DataMember]
        public bool? IsPreferredForPromotion { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string AppraisalTypeId { get; set; }
        [DataMember]
        public string AppraisalTypeDesc { get; set; }
        [DataMember]
        public string CommentsToAssessment { get; set; }
        [DataMember]
        public string SuperintendentName { get; set; }
        /// <summary>
        /// Non-nullable int, so it reads 0 when missing from the message.
        /// </summary>
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        /// <summary>
        /// The six counts are independent ints that default to 0. Nothing here derives a total or
        /// checks them against each other. A caller wanting the total sums them, for example
        /// 1+2+5+3+0+1 gives 12.
        /// </summary>
        [DataMember]
        public int UnacceptableCount { get; set; }
        [DataMember]
        public int UnsatisfactoryCount { get; set; }
        [DataMember]
        public int CapableCount { get; set; }
        [DataMember]
        public int ProficientCount { get; set; }
        [DataMember]
        public int ExcellentCount { get; set; }
        [DataMember]
        public int OutstandingCount { get; set; }
    }
}
