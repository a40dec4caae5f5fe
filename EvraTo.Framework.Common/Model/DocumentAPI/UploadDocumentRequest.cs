/*
 * Upload request carrying file content as bytes, plus company, type, title, description, source
 * and optional issue and expiry dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class UploadDocumentRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyVettingTitleId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string DocumentTypeId { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// The whole document is held in memory, so the request size grows with the file.
        /// </summary>
        [DataMember]
        public byte[] DocumentStream { get; set; }
        /// <summary>
        /// Not nullable, so it reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsSkipUploadOnCloud { get; set; }
    }
}
