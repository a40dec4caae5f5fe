/*
 * Request keyed by MlaIdSource, SourceId and VesselId, all plain strings with no validation here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class GetMappedRiskAssessmentDetailRequest
    {
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
