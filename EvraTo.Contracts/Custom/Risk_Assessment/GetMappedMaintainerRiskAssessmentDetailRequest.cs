/*
 * Request naming a source by SourceId and VlkIdSource, both strings, to fetch mapped maintainer
 * risk assessments.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class GetMappedMaintainerRiskAssessmentDetailRequest
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
    }
}
