/*
 * Vessel hazard record carrying current and initial likelihood, severity and risk values,
 * descriptive text, reporting details and RAT fields. It also holds three nested lists: additional
 * control measures, generic bookmarks and vessel bookmarks. Values are stored as supplied, and
 * nothing here recomputes a risk count or factor from likelihood and severity.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class HazardsDetail
    {
        /// <summary>
        /// The three list properties stay null until set.
        /// </summary>
        [DataMember]
        public List<AdditionalControlMeasure> AdditionalControlMeasureDetails { get; set; }
        [DataMember]
        public string HazardRiskFactor { get; set; }
        [DataMember]
        public string HazardDescription { get; set; }
        [DataMember]
        public string HazardLikelihoodDescription { get; set; }
        /// <summary>
        /// The member name is serialized exactly as written, lower-case s included, so changing its
        /// spelling changes the contract.
        /// </summary>
        [DataMember]
        public string HazardseverityDescription { get; set; }
        [DataMember]
        public int RiskCount { get; set; }
        [DataMember]
        public string HazardConsequences { get; set; }
        [DataMember]
        public string HazardControls { get; set; }
        [DataMember]
        public int HazardNo { get; set; }
        /// <summary>
        /// InitialRiskCount and the Initial* ids sit beside the current RiskCount and ids, so both
        /// states travel together.
        /// </summary>
        [DataMember]
        public int InitialRiskCount { get; set; }
        [DataMember]
        public string HazardInitialLikelihoodId { get; set; }
        [DataMember]
        public string HazardInitialSeverityId { get; set; }
        [DataMember]
        public string HazardLikelihoodId { get; set; }
        [DataMember]
        public string HazardSeverityId { get; set; }
        [DataMember]
        public string InitialHazardRiskFactor { get; set; }
        /// <summary>
        /// This date is non-nullable, so an unset ReportedDate is DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ReportedDate { get; set; }
        [DataMember]
        public bool HazardActiveStatus { get; set; }
        [DataMember]
        public string RiskAssessmentHazardId { get; set; }
        [DataMember]
        public string RiskAssessmentVesselId { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        [DataMember]
        public List<BookmarkDetail> GenHazardBookmarkDetail { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public List<VesselBookmarkDetail> VesselHazardBookmarkDetails { get; set; }
        /// <summary>
        /// VesselId and RiskAssessmentVesselId are separate strings, with no link enforced between
        /// them.
        /// </summary>
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string RAT_Description { get; set; }
        [DataMember]
        public string RAT_ID { get; set; }
        [DataMember]
        public string RAT_Risk { get; set; }
        [DataMember]
        public string RAT_Definition { get; set; }
        /// <summary>
        /// This non-nullable bool reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsControlMeasureMandatory { get; set; }
    }
}
