/*
 * Returns the values used to navigate to a certificate: its ids, name and code, its owning vessel,
 * a deletion flag, and issue and expiry dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Certificates
{
    [DataContract]
    public class CertificateNavigationParameterResponse
    {
        /// <summary>
        /// Both dates are nullable, so a certificate without an expiry arrives with ExpiryDate
        /// null.
        /// </summary>
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string ScrId { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string CrtId { get; set; }
        [DataMember]
        public string CertificateCode { get; set; }
    }
}
