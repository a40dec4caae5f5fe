/*
 * Describes one certificate for a vessel. It holds the certificate's identity and vessel, the
 * issuer and place of issue, the validity dates, and a range type with its description. It also
 * holds the certificate number, type and impact, the validity and expiry window values, and four
 * plain flags for active, mandatory, overdue and in-range state.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class CertificateDetailResponse
    {
        [DataMember]
        public string CertificateId { get; set; }
        [DataMember]
        public string VesselCertificateId { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string Annotation { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string IssuedBy { get; set; }
        [DataMember]
        public DateTime? DateFrom { get; set; }
        [DataMember]
        public DateTime? DateTo { get; set; }
        /// <summary>
        /// Nullable enum from the shared vessel enumerations, so null can mean that no range type
        /// was set. A non-nullable enum would default to its zero value instead.
        /// </summary>
        [DataMember]
        public CertificateRangeType? RangeType { get; set; }
        [DataMember]
        public string RangeTypeDescription { get; set; }
        [DataMember]
        public string CertificateNumber { get; set; }
        [DataMember]
        public string IssuedIn { get; set; }
        [DataMember]
        public string CertificateType { get; set; }
        [DataMember]
        public string CertificateImpact { get; set; }
        [DataMember]
        public DateTime? EndOfWindowDate { get; set; }
        /// <summary>
        /// Validity and both window values are nullable ints, so missing values stay null instead
        /// of becoming 0.
        /// </summary>
        [DataMember]
        public int? Validity { get; set; }
        [DataMember]
        public int? WindowBeforeExpiry { get; set; }
        [DataMember]
        public int? WindowAfterExpiry { get; set; }
        /// <summary>
        /// The four flags are plain bools and read false when a payload omits them.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsMandatoryCertificate { get; set; }
        [DataMember]
        public bool IsOverdueCertificate { get; set; }
        [DataMember]
        public bool IsInRangeCertificate { get; set; }
    }
}
