/*
 * Describes one certificate document of a company: name, expiry and upload dates, document ids,
 * category, deleted flag and cloud upload status.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class CompanyCertificateDocumentDetail
    {
        [DataMember]
        public string CceId { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string DocCategoryName { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public DateTime? UploadedOn { get; set; }
        [DataMember]
        public string ThbId { get; set; }
        /// <summary>
        /// Nullable CloudUploadStatus from the shared document enumerations, so a document with no
        /// status serializes as nil.
        /// </summary>
        [DataMember]
        public CloudUploadStatus? CloudDocumentStatus { get; set; }
    }
}
