/*
 * Request naming a vessel and a critical flag, and IsCritical defaults to false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class GetDefaultRiskAssesmentDetailRequest
    {
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
