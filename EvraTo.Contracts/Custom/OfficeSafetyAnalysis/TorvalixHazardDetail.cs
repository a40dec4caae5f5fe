/*
 * Describes one hazard in a Torvalix job or risk assessment, with initial and plain likelihood,
 * severity and risk values, consequences, control measures and several related ids. It nests three
 * answer lists: generic answers from the Risk_Assessment contracts, additional hazard answers and
 * hazard answers. GetClone makes a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class TorvalixHazardDetail
    {
        /// <summary>
        /// DataContractSerializer does not run constructors, so a list the sender omits
        /// deserializes as null, not empty.
        /// </summary>
        [DataMember]
        public List<TorvalixAdditionalHazardAnswerDetail> AdditionalHazardAnswerDetails { get; set; }
        /// <summary>
        /// Nullable, unlike the int counts below, so an absent level stays null rather than 0.
        /// </summary>
        [DataMember]
        public int? JahLevel { get; set; }
        [DataMember]
        public string Consequences { get; set; }
        [DataMember]
        public string ControlMeasures { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string InitialLikelihoodDescription { get; set; }
        [DataMember]
        public string InitialLikelihoodId { get; set; }
        [DataMember]
        public string InitialRiskFactorDescription { get; set; }
        [DataMember]
        public string InitialSeverityDescription { get; set; }
        [DataMember]
        public string InitialSeverityId { get; set; }
        [DataMember]
        public bool IsApplicableForCrew { get; set; }
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        /// <summary>
        /// Fully qualified because the element type lives in the Risk_Assessment contracts
        /// namespace, which this file does not import.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.Risk_Assessment.GenericHazardAnswerDetail> GenericHazardAnswerDetails { get; set; }
        [DataMember]
        public string RhtId { get; set; }
        /// <summary>
        /// InitialRiskCount and RiskCount are plain ints, so an unset count is 0.
        /// </summary>
        [DataMember]
        public int InitialRiskCount { get; set; }
        [DataMember]
        public string LikelihoodDescription { get; set; }
        [DataMember]
        public string LikelihoodId { get; set; }
        [DataMember]
        public int RiskCount { get; set; }
        [DataMember]
        public string SeverityDescription { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public bool HazardActive { get; set; }
        [DataMember]
        public bool IsAdditionalHazard { get; set; }
        [DataMember]
        public string RagId { get; set; }
        [DataMember]
        public string RghId { get; set; }
        [DataMember]
        public string JraId { get; set; }
        [DataMember]
        public string JahId { get; set; }
        [DataMember]
        public string RahId { get; set; }
        [DataMember]
        public string RavId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public int HazardNumber { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string SeverityDefinition { get; set; }
        [DataMember]
        public string LikelihoodDefinition { get; set; }
        [DataMember]
        public string RiskFactorDefinition { get; set; }
        [DataMember]
        public string RhtDescription { get; set; }
        [DataMember]
        public string JahAnswerComment { get; set; }
        /// <summary>
        /// The RAT_ properties are serialized under these exact names, so renaming them changes the
        /// wire contract.
        /// </summary>
        [DataMember]
        public string RAT_ID { get; set; }
        [DataMember]
        public string RAT_Definition { get; set; }
        [DataMember]
        public string RAT_Description { get; set; }
        [DataMember]
        public string RAT_Risk { get; set; }
        [DataMember]
        public List<TorvalixHazardAnswerDetail> HazardAnswerDetails { get; set; }

        /// <summary>
        /// MemberwiseClone copies every field shallowly: strings and values are copied, but the
        /// three list properties in the clone refer to the same List instances, so adding to a
        /// clone's HazardAnswerDetails also changes the original's.
        /// </summary>
        public TorvalixHazardDetail GetClone()
        {
            return (TorvalixHazardDetail)MemberwiseClone();
        }
    }
}
