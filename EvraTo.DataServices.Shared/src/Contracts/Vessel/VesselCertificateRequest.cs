/*
 * Request naming a certificate, a vessel certificate, a vessel type and a vessel by id, with an
 * EditMode flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselCertificateRequest
    {
        [DataMember]
        public string CertificateId { get; set; }
        [DataMember]
        public string VesselCertificateId { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool EditMode { get; set; }
    }
}
