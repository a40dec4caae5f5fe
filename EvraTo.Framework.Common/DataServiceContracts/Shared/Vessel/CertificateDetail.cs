/*
 * Describes one certificate held by a vessel, with issue and expiry dates, issuer, remarks and
 * window lengths around expiry. The window is stored as WindowBeforeExpiry and WindowAfterExpiry
 * and, separately, as EndOfWindowDate; no date is derived here from the others.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class CertificateDetail
    {
        [DataMember]
        public string Annotation { get; set; }
        [DataMember]
        public string CertificateCode { get; set; }
        [DataMember]
        public string CertificateId { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string CertificateRemarks { get; set; }
        /// <summary>
        /// DcoumentCount is a plain int that reads 0 when not sent.
        /// </summary>
        [DataMember]
        public int DcoumentCount { get; set; }
        [DataMember]
        public DateTime? EndOfWindowDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        /// <summary>
        /// ExtendedNumber is nullable, so a certificate with no extension count can leave it null.
        /// </summary>
        [DataMember]
        public int? ExtendedNumber { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public string IssuedBy { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string VesselCertificateId { get; set; }
        [DataMember]
        public string VesselCertificateLogId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public int? WindowAfterExpiry { get; set; }
        [DataMember]
        public int? WindowBeforeExpiry { get; set; }
    }
}
