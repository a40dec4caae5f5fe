/*
 * Serializable metadata for one stored document: description, id, file name, size, uploader and
 * upload time.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CBADocDetails
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        /// <summary>
        /// An int, and its unit is not set by this contract.
        /// </summary>
        [DataMember]
        public int FileSize { get; set; }
        [DataMember]
        public string UploadedBy { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UploadedOn { get; set; }
        [DataMember]
        public string ThumbnailIdentifier { get; set; }
    }
}
