/*
 * Serializable document entry. It holds modification and creation times, title, instructions and
 * category text, several string identifiers, an inline thumbnail with its path, a cloud file name
 * and upload status, a web address, a version number and a count of linked documents.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Contracts.Custom.MarineDocumentMaintainer
{
    [DataContract]
    public class MarineDocumentMaintainerResponse
    {
        [DataMember]
        public DateTime? LastModifiedDate { get; set; }
        [DataMember]
        public string LastModifiedBy { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Instructions { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string FileDescription { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string ThbId { get; set; }
        /// <summary>
        /// The raw thumbnail bytes travel inside the payload itself, so each row that has a
        /// thumbnail grows by the full image size.
        /// </summary>
        [DataMember]
        public byte[] ThbFileData { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string CloudFileName { get; set; }
        [DataMember]
        public int? DocumentType { get; set; }
        /// <summary>
        /// A nullable CloudUploadStatus, so null means no status was supplied, which is distinct
        /// from every enum member.
        /// </summary>
        [DataMember]
        public CloudUploadStatus? CloudDocumentStatus { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string WebAddress { get; set; }
        [DataMember]
        public string ThbFilePath { get; set; }
        [DataMember]
        public string CategoryDescription { get; set; }
        [DataMember]
        public int VersionNumber { get; set; }
        /// <summary>
        /// Plain ints, so an unset version or link count reads as 0.
        /// </summary>
        [DataMember]
        public int LinkedDocsCount { get; set; }
    }
}
