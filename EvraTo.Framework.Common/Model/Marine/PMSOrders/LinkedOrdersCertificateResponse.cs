/*
 * Describes one vessel certificate record with a VmaId, its number, type, impact, validity dates,
 * expiry windows and an Annotation as a serializable response row.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class LinkedOrdersCertificateResponse
    {
        [DataMember]
        public string CertificateId { get; set; }
        [DataMember]
        public string CertificateImpact { get; set; }
        [DataMember]
        public string CertificateNumber { get; set; }
        [DataMember]
        public string CertificateType { get; set; }
        /// <summary>
        /// DateFrom and DateTo are nullable, so either bound may be absent and is then sent as
        /// null.
        /// </summary>
        [DataMember]
        public DateTime? DateFrom { get; set; }
        [DataMember]
        public DateTime? DateTo { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string VesselCertificateId { get; set; }
        [DataMember]
        public string VesselCertificateLogId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        /// <summary>
        /// WindowAfterExpiry and WindowBeforeExpiry are nullable ints, null when no value was
        /// supplied rather than 0.
        /// </summary>
        [DataMember]
        public int? WindowAfterExpiry { get; set; }
        [DataMember]
        public int? WindowBeforeExpiry { get; set; }
        [DataMember]
        public string Annotation { get; set; }
    }
}
