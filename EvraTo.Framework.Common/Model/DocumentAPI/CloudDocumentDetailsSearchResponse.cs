/*
 * Describes one cloud-stored document: identifiers, category, file name and size, uploader, upload
 * date and several flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CloudDocumentDetailsSearchResponse
    {
        [DataMember]
        public string CloudDocumentIdentifier { get; set; }
        /// <summary>
        /// A nullable decimal here, while the search request uses a short, so values must be
        /// converted between the two types.
        /// </summary>
        [DataMember]
        public decimal? CloudUploadStatus { get; set; }
        /// <summary>
        /// The spelling Cateogory is part of the wire name of both category members, so renaming
        /// either one changes the contract.
        /// </summary>
        [DataMember]
        public string DocumentCateogoryDescription { get; set; }
        [DataMember]
        public string DocumentCateogoryId { get; set; }
        [DataMember]
        public string DocumentFilename { get; set; }
        [DataMember]
        public bool CanRequestDocument { get; set; }
        /// <summary>
        /// CompanyId and CoyId are separate members, and each is serialized independently under its
        /// own name.
        /// </summary>
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        /// <summary>
        /// An int, so the largest size it can hold is 2,147,483,647 bytes.
        /// </summary>
        [DataMember]
        public int DocumentSizeInBytes { get; set; }
        [DataMember]
        public string EntityReference1 { get; set; }
        [DataMember]
        public string EntityReference2 { get; set; }
        [DataMember]
        public bool IsFileSync { get; set; }
        [DataMember]
        public string MatchedId { get; set; }
        [DataMember]
        public string ThumbnailIdentifier { get; set; }
        [DataMember]
        public string UploadBy { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so a missing value deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UploadDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
