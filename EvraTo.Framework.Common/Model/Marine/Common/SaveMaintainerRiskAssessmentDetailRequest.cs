/*
 * Saves risk assessment rows and additional hazard rows together for one source, identified by
 * SourceId and VlkIdSource.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class SaveMaintainerRiskAssessmentDetailRequest
    {
        /// <summary>
        /// MaintainerHazardDetail and MaintainerRiskAssessmentDetail have no using here, so they
        /// resolve from this namespace or an enclosing one.
        /// </summary>
        [DataMember]
        public List<MaintainerHazardDetail> AdditionalHazardDetailList { get; set; }
        [DataMember]
        public List<MaintainerRiskAssessmentDetail> RiskAssessmentDetailList { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
    }
}
