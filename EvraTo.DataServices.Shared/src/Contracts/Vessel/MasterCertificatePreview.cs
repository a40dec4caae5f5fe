/*
 * Serializable preview of one master certificate, giving its section numbers, validity, parent
 * link, number, type, impact and restriction flags. Most numeric and flag members are nullable, so
 * a missing value travels as nil. IsRestrictionsAvailable and RequireShipVisit are plain bools and
 * read false when the sender leaves them out.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class MasterCertificatePreview
    {
        [DataMember]
        public int? Section1 { get; set; }
        [DataMember]
        public int? Section2 { get; set; }
        [DataMember]
        public int? Section3 { get; set; }
        [DataMember]
        public int? Validity { get; set; }
        [DataMember]
        public bool? IsParent { get; set; }
        [DataMember]
        public bool? IsDefault { get; set; }
        [DataMember]
        public string CertificateId { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string Reference { get; set; }
        /// <summary>
        /// CertificateType and CertificateImpact are strings here, unlike the enum-typed members of
        /// the matching filter contract.
        /// </summary>
        [DataMember]
        public string CertificateType { get; set; }
        [DataMember]
        public string ParentCertificateId { get; set; }
        [DataMember]
        public string CertificateNumber { get; set; }
        [DataMember]
        public bool IsRestrictionsAvailable { get; set; }
        [DataMember]
        public string CertificateImpact { get; set; }
        [DataMember]
        public bool RequireShipVisit { get; set; }
    }
}
