/*
 * One generic hazard answer. Its RhtId and RhtValue also appear on GenericHazardAnswerType and its
 * RghId appears on GenericHazardsDetail, and likelihood, severity and risk each come as a code
 * plus a description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class GenericHazardAnswerDetail
    {
        [DataMember]
        public string RhtId { get; set; }
        /// <summary>
        /// RhaDefault and RhaCancelled are non-nullable bools and read false when not supplied.
        /// </summary>
        [DataMember]
        public bool RhaDefault { get; set; }
        [DataMember]
        public string RhtValue { get; set; }
        [DataMember]
        public string RhaId { get; set; }
        [DataMember]
        public string RghId { get; set; }
        [DataMember]
        public string RhaLikelihood { get; set; }
        [DataMember]
        public string RhaLikelihoodDescription { get; set; }
        [DataMember]
        public string RhaSeverity { get; set; }
        [DataMember]
        public string RhaSeverityDescription { get; set; }
        /// <summary>
        /// The risk is a stored string, and this class does not derive it from likelihood and
        /// severity.
        /// </summary>
        [DataMember]
        public string RhaRisk { get; set; }
        [DataMember]
        public string RhaRiskDescription { get; set; }
        [DataMember]
        public string RhaComment { get; set; }
        [DataMember]
        public bool RhaCancelled { get; set; }
    }
}
