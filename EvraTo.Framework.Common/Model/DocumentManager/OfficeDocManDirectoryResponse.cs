/*
 * Holds one directory node as a data contract, with folder and file fields side by side. ParentId
 * and FolderHierarchy hold the node's place only as data; the type builds no tree and checks
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class OfficeDocManDirectoryResponse
    {
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public string FolderFileName { get; set; }
        /// <summary>
        /// Nullable decimal, so a node can have no sequence number, and the value can be
        /// fractional.
        /// </summary>
        [DataMember]
        public decimal? DmSequenceNo { get; set; }
        [DataMember]
        public bool IsNodeDisabled { get; set; }
        [DataMember]
        public string FileType { get; set; }
        /// <summary>
        /// IsAutoDownload and IsOfficeOnly are nullable and can be absent, unlike the plain bool
        /// flags here, which read false when unset.
        /// </summary>
        [DataMember]
        public bool? IsAutoDownload { get; set; }
        [DataMember]
        public bool? IsOfficeOnly { get; set; }
        [DataMember]
        public int? DmLabelTypeId { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public bool DraftVersionAvailable { get; set; }
        [DataMember]
        public string EttId { get; set; }
        /// <summary>
        /// A non-nullable decimal, so an unset size arrives as 0. OfficeDocManFileFolderResponse
        /// uses decimal? and VesselDocManDirectoryResponse uses int?, so copying a size between
        /// them needs a conversion.
        /// </summary>
        [DataMember]
        public decimal FileSize { get; set; }
        [DataMember]
        public string FileStatus { get; set; }
        [DataMember]
        public int? FileVersion { get; set; }
        [DataMember]
        public List<DocumentManagerBreadCrumbResponse> FolderHierarchy { get; set; }
        [DataMember]
        public bool IsControlledFolder { get; set; }
        [DataMember]
        public bool IsInheritParentFolderSetting { get; set; }
        [DataMember]
        public bool IsRestrictedFolder { get; set; }
        [DataMember]
        public string LastDraftEttId { get; set; }
        [DataMember]
        public bool ShortcutAccess { get; set; }
        [DataMember]
        public string ShortcutForFileId { get; set; }
        [DataMember]
        public string ShortcutForFolderId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string VersionNumber { get; set; }
        [DataMember]
        public string VlkIdCriticality { get; set; }
        [DataMember]
        public string VlkIdStatus { get; set; }
    }
}
