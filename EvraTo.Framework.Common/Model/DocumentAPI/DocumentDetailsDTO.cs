/*
 * Describes one document: identifiers, title, file name, description, type, dates, size, source
 * and a thumbnail id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class DocumentDetailsDTO
    {
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string DocumentTitle { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DocumentMetaDataId { get; set; }
        [DataMember]
        public string DocumentTypeId { get; set; }
        /// <summary>
        /// Expiry, issue and update dates are nullable, so a missing date stays null instead of
        /// becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        /// <summary>
        /// Not nullable, so an absent size reads as zero; as an int it cannot go above
        /// 2,147,483,647.
        /// </summary>
        [DataMember]
        public int FileSize { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public System.DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string ThumbnailId { get; set; }
    }
}
