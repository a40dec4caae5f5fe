/*
 * Holds one hazard answer in a Torvalix assessment. Likelihood, severity and risk each come as a
 * code with a description, along with a comment, a risk count and a deleted flag. The answer is
 * keyed by JchId and linked through RhtId, SetId, JclId and JahId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class TorvalixHazardAnswerDetail
    {
        [DataMember]
        public string RhtId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string JclId { get; set; }
        [DataMember]
        public string JchLikelihood { get; set; }
        [DataMember]
        public string JchSeverity { get; set; }
        [DataMember]
        public bool JchIsDeleted { get; set; }
        [DataMember]
        public string JchId { get; set; }
        [DataMember]
        public string JahId { get; set; }
        [DataMember]
        public string RhtDescription { get; set; }
        [DataMember]
        public string JchComment { get; set; }
        [DataMember]
        public string JchLikelihoodDescription { get; set; }
        [DataMember]
        public string JchSeverityDescription { get; set; }
        /// <summary>
        /// Plain int, so an unset count is sent as 0.
        /// </summary>
        [DataMember]
        public int JchRiskCount { get; set; }
        [DataMember]
        public string JchRiskDescription { get; set; }
    }
}
