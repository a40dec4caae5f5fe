/*
 * One audit log entry for a vessel certificate. It identifies the certificate and its parent,
 * records the event, action and remarks, names the user and role, and says when the change
 * happened.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class VesselCertificateAuditLogDetail
    {
        [DataMember]
        public string CertificateId { get; set; }
        [DataMember]
        public int? CertificateExtendedNumber { get; set; }
        [DataMember]
        public DateTime LogDateLocal { get; set; }
        /// <summary>
        /// Unlike LogDateLocal, the UTC time is nullable, so an entry may carry a local time with
        /// no UTC value.
        /// </summary>
        [DataMember]
        public DateTime? LogDateUTC { get; set; }
        [DataMember]
        public string VesselCertificateId { get; set; }
        [DataMember]
        public string VesselCertificateParentId { get; set; }
        [DataMember]
        public string VesselCertificateName { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
    }
}
