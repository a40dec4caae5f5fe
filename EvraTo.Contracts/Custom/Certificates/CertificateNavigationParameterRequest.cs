/*
 * A request carrying ScrId and VesselId as the two string inputs for certificate navigation.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Certificates
{
    [DataContract]
    public class CertificateNavigationParameterRequest
    {
        [DataMember]
        public string ScrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
