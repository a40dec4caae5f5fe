/*
 * Holds one certificate row of a report, with identifiers, issuer, location, validity and nullable
 * issue and expiry dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Reporting.Output
{
    [DataContract]
    public class SireCertificateResponse
    {
        [DataMember]
        public string CertificateId { get; set; }
        [DataMember]
        public string SireCertificateNumber { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string CertificateAnnotation { get; set; }
        /// <summary>
        /// Nullable, like CertificateParentId, so a row can carry neither value.
        /// </summary>
        [DataMember]
        public int? ChildCertificateNumber { get; set; }
        [DataMember]
        public string CertificateParentId { get; set; }
        [DataMember]
        public string IssuedBy { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public int? Validity { get; set; }
        [DataMember]
        public DateTime? IssuedDate { get; set; }
        [DataMember]
        public DateTime? ExpiredDate { get; set; }
        [DataMember]
        public string CertificateType { get; set; }
        /// <summary>
        /// Section1 and Section2 are non-nullable ints, unlike the other numbers here, so an unset
        /// value arrives as 0 rather than null.
        /// </summary>
        [DataMember]
        public int Section1 { get; set; }
        [DataMember]
        public int Section2 { get; set; }
        [DataMember]
        public int? ExtendedNumber { get; set; }
    }
}
