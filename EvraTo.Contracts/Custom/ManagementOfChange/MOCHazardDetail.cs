/*
 * Describes one hazard in a risk assessment: its keys, number, description, consequences and
 * control measures. It also holds two parallel sets of likelihood, severity and risk values, one
 * prefixed Initial and one not. Descriptions and definitions travel alongside their Id members, so
 * a consumer can show them without a further lookup. MOCRiskAssessmentDetail nests these in
 * HazardList.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCHazardDetail
    {
        [DataMember]
        public string MohId { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string MrkId { get; set; }
        [DataMember]
        public string RahId { get; set; }
        [DataMember]
        public string RavId { get; set; }
        [DataMember]
        public string RghId { get; set; }
        [DataMember]
        public string RagId { get; set; }
        /// <summary>
        /// An int, so an unset value arrives as 0 rather than null.
        /// </summary>
        [DataMember]
        public int HazardNumber { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ControlMeasures { get; set; }
        [DataMember]
        public string Consequences { get; set; }
        [DataMember]
        public bool HazardActive { get; set; }
        [DataMember]
        public string LikelihoodId { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string LikelihoodDescription { get; set; }
        [DataMember]
        public string SeverityDescription { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        /// <summary>
        /// RiskCount and InitialRiskCount are plain ints stored beside their descriptions; nothing
        /// here derives them from the likelihood and severity Ids.
        /// </summary>
        [DataMember]
        public int RiskCount { get; set; }
        [DataMember]
        public bool IsAdditionalHazard { get; set; }
        /// <summary>
        /// Nullable, so a hazard with no reported date sends null.
        /// </summary>
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        /// <summary>
        /// The Initial members mirror LikelihoodId, SeverityId and their descriptions. The two sets
        /// are independent, so changing one leaves the other untouched.
        /// </summary>
        [DataMember]
        public string InitialLikelihoodId { get; set; }
        [DataMember]
        public string InitialSeverityId { get; set; }
        [DataMember]
        public string InitialLikelihoodDescription { get; set; }
        [DataMember]
        public string InitialSeverityDescription { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int InitialRiskCount { get; set; }
        [DataMember]
        public string InitialRiskFactorDescription { get; set; }
        [DataMember]
        public string SeverityDefinition { get; set; }
        [DataMember]
        public string LikelihoodDefinition { get; set; }
        [DataMember]
        public string RiskFactorDefinition { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string ParentriskFactorDescription { get; set; }
        /// <summary>
        /// A separate member from RagId. Data contract names are case-sensitive, so both serialize,
        /// and a consumer has to know which one the sender fills.
        /// </summary>
        [DataMember]
        public string RAGId { get; set; }
        /// <summary>
        /// Likewise a separate member from MrkId, despite the spelling that differs only in case.
        /// </summary>
        [DataMember]
        public string MRkId { get; set; }
    }
}
