/*
 * Describes one folder or file entry: identifiers, parent link, sequence number, file metadata,
 * status, criticality, version, web address and update audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocManFolderResponse
    {
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string FolderFileName { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        /// <summary>
        /// DmSequenceNo is a string, so sorting it as text puts "10" before "9".
        /// </summary>
        [DataMember]
        public string DmSequenceNo { get; set; }
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public int? DmLabelTypeId { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string DmfDocRefNo { get; set; }
        /// <summary>
        /// A nullable decimal, which is null when the size is not sent.
        /// </summary>
        [DataMember]
        public decimal? FileSize { get; set; }
        [DataMember]
        public string FileStatus { get; set; }
        [DataMember]
        public string FileType { get; set; }
        /// <summary>
        /// DocManFileResponse has this flag as bool?, but here it is a plain bool, so an absent
        /// value reads as false rather than null.
        /// </summary>
        [DataMember]
        public bool IsAutoDownload { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// UpdatedOn and UpdatedOnUtc are carried separately, and no conversion between them
        /// happens here.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOnUtc { get; set; }
        [DataMember]
        public string VersionNumber { get; set; }
        [DataMember]
        public string VlkIdCriticality { get; set; }
        [DataMember]
        public string VlkIdStatus { get; set; }
        [DataMember]
        public string WebAddress { get; set; }
    }
}
