/*
 * Filter for master certificate previews: a certificate id plus CertificateType and
 * CertificateImpact enum values.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class MasterCertificatePreviewFilter
    {
        [DataMember]
        public string CertificateId { get; set; }
        [DataMember]
        public CertificateType CertificateType { get; set; }
        /// <summary>
        /// Named with an Id suffix but holds an enum value, not a string id.
        /// </summary>
        [DataMember]
        public CertificateImpact CertificateImpactId { get; set; }
    }
}
