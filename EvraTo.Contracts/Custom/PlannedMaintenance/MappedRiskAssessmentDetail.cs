/*
 * Groups the risk assessments mapped to a source with any additional hazards, as two independent
 * lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MappedRiskAssessmentDetail
    {
        [DataMember]
        public List<HazardDetail> AdditionalHazardList { get; set; }
        [DataMember]
        public List<RiskAssessmentDetail> RiskAssessments { get; set; }
    }
}
