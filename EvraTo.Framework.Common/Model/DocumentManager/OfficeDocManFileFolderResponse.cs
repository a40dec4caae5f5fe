/*
 * Holds one row of a combined file and folder listing as a data contract, with a single IsFolder
 * flag rather than the IsFile and IsFolder pair of the search responses. FolderHierarchy uses
 * DocumentManagerBreadCrumbResponse, the same item type as OfficeDocManDirectoryResponse, though
 * the two classes share no base.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class OfficeDocManFileFolderResponse
    {
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string FolderName { get; set; }
        [DataMember]
        public string FolderFileName { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public bool? IsAutoDownload { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string VlkIdStatus { get; set; }
        [DataMember]
        public string FileStatus { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOnUtc { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string FileType { get; set; }
        /// <summary>
        /// FileSize and FileVersion are nullable here, so an absent size or version stays null
        /// instead of becoming 0.
        /// </summary>
        [DataMember]
        public decimal? FileSize { get; set; }
        [DataMember]
        public int? FileVersion { get; set; }
        [DataMember]
        public string VlkIdCriticality { get; set; }
        [DataMember]
        public string VersionNumber { get; set; }
        /// <summary>
        /// Nullable, unlike the plain bool IsApplicableForAllUsers in
        /// RetrieveDocumentFileDetailResponse, so a null here needs a default before it is copied
        /// there.
        /// </summary>
        [DataMember]
        public bool? IsApplicableForAllUsers { get; set; }
        [DataMember]
        public bool IsFolder { get; set; }
        [DataMember]
        public bool IsControlledFolder { get; set; }
        /// <summary>
        /// Criticality and VlkIdCriticality are separate strings; nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public string Criticality { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string DmfDocRefNo { get; set; }
        /// <summary>
        /// Written with the fully qualified generic List because System.Collections.Generic is not
        /// imported here; it is null unless set.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<DocumentManagerBreadCrumbResponse> FolderHierarchy { get; set; }
    }
}
