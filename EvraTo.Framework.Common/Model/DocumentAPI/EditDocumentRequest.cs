/*
 * Edit request carrying a document's identifiers, descriptive text, file name, source and optional
 * issue and expiry dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class EditDocumentRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyVettingTitleId { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// DocumentId and DocumentMetaDataId are separate strings, and either one may be null
        /// independently.
        /// </summary>
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string DocumentMetaDataId { get; set; }
        [DataMember]
        public string DocumentTypeId { get; set; }
        /// <summary>
        /// Nullable, so an omitted date arrives as null rather than DateTime.MinValue, and the
        /// receiver can tell an unset date from a real one.
        /// </summary>
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string Title { get; set; }
    }
}
