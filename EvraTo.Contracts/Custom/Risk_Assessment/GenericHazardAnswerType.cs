/*
 * Answer type entry made of RhtType, RhtId, RhtValue and whether risk applies, and RhtId and
 * RhtValue also appear on GenericHazardAnswerDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class GenericHazardAnswerType
    {
        [DataMember]
        public string RhtType { get; set; }
        [DataMember]
        public string RhtId { get; set; }
        [DataMember]
        public string RhtValue { get; set; }
        [DataMember]
        public bool RhtRiskApplicable { get; set; }
    }
}
