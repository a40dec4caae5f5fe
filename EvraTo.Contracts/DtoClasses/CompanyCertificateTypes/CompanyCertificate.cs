/*
 * Data contract for one company certificate record: ids, certificate and category names, a
 * memberless CloudDocument object, a deleted flag and two dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CompanyCertificateTypes
{
    [DataContract]
    public class CompanyCertificate
    {
        [DataMember]
        public string CceId { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public CloudDocument CloudDocument { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public string DocCategoryName { get; set; }
        [DataMember]
        public string EttId { get; set; }
        /// <summary>
        /// ExpiryDate is nullable, so a certificate can have no expiry. UploadedOn is not nullable
        /// and holds DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public DateTime UploadedOn { get; set; }
    }
}
