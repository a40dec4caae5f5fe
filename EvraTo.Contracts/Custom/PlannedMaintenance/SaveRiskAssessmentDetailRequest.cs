/*
 * Request contract for saving risk assessments: a list of RiskAssessmentDetail, a list of
 * additional HazardDetail entries, and the source, vessel and maximum risk factor identifiers.
 * Both lists are null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SaveRiskAssessmentDetailRequest
    {
        [DataMember]
        public List<RiskAssessmentDetail> RiskAssessmentDetailList { get; set; }
        [DataMember]
        public List<HazardDetail> AdditionalHazardDetailList { get; set; }
        [DataMember]
        public string MaxRiskFactorRatId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
