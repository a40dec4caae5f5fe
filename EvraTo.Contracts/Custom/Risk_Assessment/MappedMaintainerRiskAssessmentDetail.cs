using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class MappedMaintainerRiskAssessmentDetail
    {
        [DataMember]
        public List<object> AdditionalHazardList { get; set; }
        [DataMember]
        public List<object> RiskAssessments { get; set; }
    }
}
