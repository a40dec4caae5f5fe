/*
 * Wraps a single VesselCertificateDetail, which is null unless the sender includes it.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselCertificate
    {
        [DataMember]
        public VesselCertificateDetail CertificateDetail { get; set; }
    }
}
