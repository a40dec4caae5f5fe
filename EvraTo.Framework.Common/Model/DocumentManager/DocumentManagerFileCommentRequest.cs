/*
 * Carries a comment on a document manager file along with that file's identifiers, type, name,
 * size, status, vessel and comment audit fields. The nested DocManFileMarkDetails and
 * DocumentVersionDetails objects serialize inside it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Document;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerFileCommentRequest
    {
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string VersionNumber { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string FolderFileName { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string DmfId { get; set; }
        /// <summary>
        /// Nullable, so a request that omits it leaves null rather than false.
        /// </summary>
        [DataMember]
        public bool? IsControlledFolder { get; set; }
        [DataMember]
        public DocManFileMarkDetails FileAttributeDetails { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string DmcComment { get; set; }
        [DataMember]
        public string CommentEnteredById { get; set; }
        [DataMember]
        public string CommentEnteredBy { get; set; }
        [DataMember]
        public string DmcVesselName { get; set; }
        [DataMember]
        public string DmcAcceptedById { get; set; }
        [DataMember]
        public string AcceptedBy { get; set; }
        /// <summary>
        /// DmcVersion is an int? while VersionNumber is a string; they are separate members, and
        /// nothing in this class keeps them in step.
        /// </summary>
        [DataMember]
        public int? DmcVersion { get; set; }
        [DataMember]
        public string DmcCreatedBy { get; set; }
        [DataMember]
        public DateTime? DmcCreatedOn { get; set; }
        [DataMember]
        public string DmcUpdatedBy { get; set; }
        [DataMember]
        public DateTime? DmcUpdatedOn { get; set; }
        [DataMember]
        public string VlkIdStatus { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        /// <summary>
        /// Spelled UpdatedOnUTC, which differs in case from UpdatedOnUtc on other types; the wire
        /// name follows the spelling exactly.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOnUTC { get; set; }
        /// <summary>
        /// A nullable int here, while other types use decimal? for file size, so values need
        /// converting between them.
        /// </summary>
        [DataMember]
        public int? FileSize { get; set; }
        /// <summary>
        /// DmcIsAccepted and DmcIsDeleted are plain bools, so an omitted value reads as false,
        /// unlike the nullable IsControlledFolder.
        /// </summary>
        [DataMember]
        public bool DmcIsAccepted { get; set; }
        [DataMember]
        public bool DmcIsDeleted { get; set; }
        [DataMember]
        public DocumentVersionDetails VersionDetails { get; set; }
    }
}
