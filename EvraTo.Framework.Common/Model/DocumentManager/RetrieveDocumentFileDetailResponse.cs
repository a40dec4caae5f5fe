/*
 * Holds one file's details, including deletion, draft and published status fields, as a data
 * contract with no logic. Most flags and counts are non-nullable, so unset values take their type
 * defaults rather than null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class RetrieveDocumentFileDetailResponse
    {
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public bool IsFolder { get; set; }
        [DataMember]
        public string Breadcrumb { get; set; }
        [DataMember]
        public string CriticalityStatus { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string DeletedBy { get; set; }
        /// <summary>
        /// Non-nullable, so a file with no deletion time set carries DateTime.MinValue, while
        /// DeletedOnUtc beside it is nullable and stays null.
        /// </summary>
        [DataMember]
        public DateTime DeletedOn { get; set; }
        [DataMember]
        public DateTime? DeletedOnUtc { get; set; }
        [DataMember]
        public string DmfDocRefNo { get; set; }
        [DataMember]
        public string DmfId { get; set; }
        /// <summary>
        /// DraftFileStatusId and PublishedFileStatusId are separate strings next to FileStatus;
        /// this type does not derive one from the others.
        /// </summary>
        [DataMember]
        public string DraftFileStatusId { get; set; }
        [DataMember]
        public bool DraftVersionAvailable { get; set; }
        [DataMember]
        public string EttId { get; set; }
        /// <summary>
        /// FileSize is a plain decimal and FileVersion is a plain int here, so both read 0 when
        /// unset.
        /// </summary>
        [DataMember]
        public decimal FileSize { get; set; }
        [DataMember]
        public string FileStatus { get; set; }
        [DataMember]
        public int FileVersion { get; set; }
        [DataMember]
        public string FolderName { get; set; }
        [DataMember]
        public string FriendlyFileName { get; set; }
        [DataMember]
        public bool IsApplicableForAllUsers { get; set; }
        [DataMember]
        public bool IsFolderDeleted { get; set; }
        [DataMember]
        public string LastDraftEttId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string PublishedFileStatusId { get; set; }
        [DataMember]
        public string VersionNumber { get; set; }
        [DataMember]
        public string VlkIdCriticality { get; set; }
    }
}
