/*
 * Holds one answer to an additional hazard in a Torvalix assessment. Likelihood, severity and risk
 * each come as a code plus a description, alongside a nullable risk count, a comment and flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class TorvalixAdditionalHazardAnswerDetail
    {
        [DataMember]
        public bool JarDefault { get; set; }
        [DataMember]
        public string RhtId { get; set; }
        [DataMember]
        public string RhtValue { get; set; }
        [DataMember]
        public string JarId { get; set; }
        [DataMember]
        public string JahId { get; set; }
        [DataMember]
        public string JarLikelihood { get; set; }
        [DataMember]
        public string JarLikelihoodDescription { get; set; }
        [DataMember]
        public string JarSeverity { get; set; }
        [DataMember]
        public string JarSeverityDescription { get; set; }
        [DataMember]
        public string JarRisk { get; set; }
        /// <summary>
        /// Nullable, so a missing count stays null instead of 0.
        /// </summary>
        [DataMember]
        public int? JarRiskCount { get; set; }
        [DataMember]
        public string JarRiskDescription { get; set; }
        [DataMember]
        public string JarComment { get; set; }
        /// <summary>
        /// Plain bools, so omitted flags default to false.
        /// </summary>
        [DataMember]
        public bool RhtRiskApplicable { get; set; }
        [DataMember]
        public bool JarCancelled { get; set; }
    }
}
