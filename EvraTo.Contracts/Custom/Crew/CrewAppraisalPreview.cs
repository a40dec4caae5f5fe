/*
 * Serializable preview of one crew appraisal. It brings together the appraisal's ids and status,
 * the vessel and rank, the master's name parts, the appraiser, the review period, rating totals
 * and a source type taken from the shared vessel enumerations. Most members are nullable, but the
 * report date and ReviewedFrom are not.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewAppraisalPreview
    {
        [DataMember]
        public string AppraisalId { get; set; }
        [DataMember]
        public string OnboardAppraisalId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AppraisalType { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string CrewPromotedDescription { get; set; }
        /// <summary>
        /// A string despite its bool-like name. Its allowed values are not fixed here.
        /// </summary>
        [DataMember]
        public string isCrewReemploy { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string AppraisalStatus { get; set; }
        [DataMember]
        public string AppraisalTemplateId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string MasterForename { get; set; }
        [DataMember]
        public string MasterSurname { get; set; }
        [DataMember]
        public string MasterMiddleName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ReviewedBy { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string CrewPromotedId { get; set; }
        [DataMember]
        public string AppraiserId { get; set; }
        [DataMember]
        public string AppraisalFormTemplate { get; set; }
        [DataMember]
        public string OnboardAppraisalType { get; set; }
        [DataMember]
        public string AppraiserDisplayName { get; set; }
        [DataMember]
        public string AppraiserRankShortCode { get; set; }
        [DataMember]
        public string AppraiserRankDesc { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime AppraisalReportDate { get; set; }
        [DataMember]
        public int? AppraisalVersion { get; set; }
        [DataMember]
        public DateTime? CMNotified { get; set; }
        /// <summary>
        /// Five nullable counts, one for each rating level named in the properties. Each can be
        /// null on its own, so any total must decide how to treat null.
        /// </summary>
        [DataMember]
        public int? TotalExceptionalRating { get; set; }
        [DataMember]
        public int? TotalGoodRating { get; set; }
        [DataMember]
        public int? TotalSatisfactoryRating { get; set; }
        [DataMember]
        public int? TotalImprovementNeededRating { get; set; }
        [DataMember]
        public int? TotalPoorRating { get; set; }
        [DataMember]
        public bool? IsLock { get; set; }
        [DataMember]
        public int? NoOfAttachment { get; set; }
        /// <summary>
        /// decimal? here, whereas BerthSummaryDetail uses long for a member of the same name.
        /// </summary>
        [DataMember]
        public decimal? RankSequenceNumber { get; set; }
        [DataMember]
        public DateTime? AppraisalCreatedDate { get; set; }
        /// <summary>
        /// ReviewedFrom always carries a value, which is DateTime.MinValue if unset, while
        /// ReviewedTo may be null.
        /// </summary>
        [DataMember]
        public DateTime ReviewedFrom { get; set; }
        [DataMember]
        public DateTime? ReviewedTo { get; set; }
        /// <summary>
        /// Typed as the shared ApparisalSourceType enum rather than a string. It is nullable, so it
        /// may be absent.
        /// </summary>
        [DataMember]
        public ApparisalSourceType? ApparisalSourceType { get; set; }
        [DataMember]
        public int? AppraiserStatusId { get; set; }
    }
}
