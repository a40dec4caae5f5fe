using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class RiskAssessmentSystemAreaDetail
    {
        [DataMember]
        public string VesselType { get; set; }
    }
}
