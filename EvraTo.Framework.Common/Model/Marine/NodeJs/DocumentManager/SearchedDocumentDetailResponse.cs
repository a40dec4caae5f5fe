/*
 * Describes one document returned by a document search: file identity and name, size, status,
 * folder and its breadcrumb path, version, criticality, audit fields, and availability and read
 * flags. FolderHierarchy reuses DocumentManagerBreadCrumbResponse from the general DocumentManager
 * model. Nullable members (the dates, Version and IsControlledFolder) stay null when not sent,
 * while FileSize, IsDocumentAvailable and IsFileRead fall back to 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.DocumentManager;

namespace EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager
{
    [DataContract]
    public class SearchedDocumentDetailResponse
    {
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string DmcFileType { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string DmfDocRefNo { get; set; }
        [DataMember]
        public decimal FileSize { get; set; }
        [DataMember]
        public string FileStatus { get; set; }
        [DataMember]
        public List<DocumentManagerBreadCrumbResponse> FolderHierarchy { get; set; }
        [DataMember]
        public string FolderName { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// UpdatedOnUtc and UpdatedOn are independent members; nothing here converts one into the
        /// other or keeps them in step.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOnUtc { get; set; }
        /// <summary>
        /// VersionNumber is a string and Version is a nullable int; the two are filled separately.
        /// </summary>
        [DataMember]
        public string VersionNumber { get; set; }
        [DataMember]
        public string VlkIdCriticality { get; set; }
        [DataMember]
        public string VlkIdStatus { get; set; }
        [DataMember]
        public string SearchTag { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public int? Version { get; set; }
        [DataMember]
        public bool? IsControlledFolder { get; set; }
        [DataMember]
        public string Criticality { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public bool IsDocumentAvailable { get; set; }
        [DataMember]
        public bool IsFileRead { get; set; }
    }
}
