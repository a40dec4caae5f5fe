/*
 * One issue of a vessel certificate: log id, issue and expiry dates, issuer, location, who updated
 * it, the UpdatedOn and UpdatedOnUTC stamps, and whether documents are available.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class CertificateIssueDetail
    {
        [DataMember]
        public string CertificateLogId { get; set; }
        /// <summary>
        /// Non-nullable, and nothing here checks that ExpiryDate falls after IssueDate.
        /// </summary>
        [DataMember]
        public DateTime IssueDate { get; set; }
        [DataMember]
        public DateTime ExpiryDate { get; set; }
        [DataMember]
        public string IssuedBy { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOnUTC { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public bool IsDocumentsAvailable { get; set; }
    }
}
