/*
 * Bundle of mapped maintainer results: a list of MaintainerHazardDetail as additional hazards and
 * a list of MaintainerRiskAssessmentDetail, both null until set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.Common;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class MappedMaintainerRiskAssessmentDetail
    {
        [DataMember]
        public List<MaintainerHazardDetail> AdditionalHazardList { get; set; }
        [DataMember]
        public List<MaintainerRiskAssessmentDetail> RiskAssessments { get; set; }
    }
}
