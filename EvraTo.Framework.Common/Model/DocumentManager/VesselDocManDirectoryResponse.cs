/*
 * Holds one directory node's folder, file, subscription, read and availability fields as a data
 * contract with no logic. Its FileSize is int?, where the office directory types use decimal
 * forms, and it has no FolderHierarchy list.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class VesselDocManDirectoryResponse
    {
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public string DmfDocRefNo { get; set; }
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string FolderName { get; set; }
        [DataMember]
        public bool? IsAutoDownload { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        /// <summary>
        /// Nullable, so absent, false and true are three distinct states.
        /// </summary>
        [DataMember]
        public bool? IsFolderSubscribed { get; set; }
        /// <summary>
        /// Nullable int, so a missing count stays null rather than 0.
        /// </summary>
        [DataMember]
        public int? UnreadFilesCount { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string FileStatus { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOnUTC { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string FileType { get; set; }
        /// <summary>
        /// An int?, so it cannot hold the fractional sizes that the decimal FileSize members of
        /// other directory types allow; narrowing a decimal size into it needs an explicit cast.
        /// </summary>
        [DataMember]
        public int? FileSize { get; set; }
        [DataMember]
        public int? FileVersion { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string VlkIdCriticality { get; set; }
        [DataMember]
        public string VlkIdStatus { get; set; }
        [DataMember]
        public string VersionNumber { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public decimal? DmSequenceNo { get; set; }
        /// <summary>
        /// IsDocumentAvailable, IsFileRead and IsControlledFolder are plain bools and read false
        /// when unset.
        /// </summary>
        [DataMember]
        public bool IsDocumentAvailable { get; set; }
        [DataMember]
        public bool IsFileRead { get; set; }
        [DataMember]
        public bool IsControlledFolder { get; set; }
    }
}
