/*
 * Request carrying a vessel id and an insurance id as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Insurance
{
    [DataContract]
    public class InsuranceRequisitionLinkRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string InsuranceId { get; set; }
    }
}
