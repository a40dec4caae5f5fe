/*
 * Generic hazard record that nests its answers and bookmarks as lists of GenericHazardAnswerDetail
 * and GenericBookmarkDetail. Beside those lists it carries likelihood, severity, risk factor,
 * consequences, controls, level, number and RAT fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class GenericHazardsDetail
    {
        [DataMember]
        public bool RghActive { get; set; }
        [DataMember]
        public string RghLikelihood { get; set; }
        [DataMember]
        public string RghLikelihoodDescription { get; set; }
        /// <summary>
        /// RghRiskCount is an int stored as given, and it is not computed from the nested answers.
        /// </summary>
        [DataMember]
        public int RghRiskCount { get; set; }
        [DataMember]
        public string RghRiskFactor { get; set; }
        [DataMember]
        public string RghSeverity { get; set; }
        [DataMember]
        public string RghSeverityDescription { get; set; }
        [DataMember]
        public string RagId { get; set; }
        [DataMember]
        public string RghConsequences { get; set; }
        [DataMember]
        public string RghControls { get; set; }
        [DataMember]
        public string RghDescription { get; set; }
        [DataMember]
        public string RghId { get; set; }
        /// <summary>
        /// This date is non-nullable, so a missing value becomes DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime RghUpdatedOn { get; set; }
        /// <summary>
        /// Both lists stay null until assigned, so callers must check for null before iterating
        /// them.
        /// </summary>
        [DataMember]
        public List<GenericHazardAnswerDetail> GenericHazardAnswerDetails { get; set; }
        /// <summary>
        /// RghLevel is nullable while RghNumber is not, so an unset RghNumber reads as 0.
        /// </summary>
        [DataMember]
        public int? RghLevel { get; set; }
        [DataMember]
        public List<GenericBookmarkDetail> GenHazardsBookmarkDetail { get; set; }
        [DataMember]
        public string RAT_ID { get; set; }
        [DataMember]
        public string RAT_Definition { get; set; }
        [DataMember]
        public string RAT_Description { get; set; }
        /// <summary>
        /// RAT_Risk is a string here but an int in RiskTypeDetail.
        /// </summary>
        [DataMember]
        public string RAT_Risk { get; set; }
        [DataMember]
        public bool IsOfficeTemplate { get; set; }
        [DataMember]
        public int RghNumber { get; set; }
    }
}
