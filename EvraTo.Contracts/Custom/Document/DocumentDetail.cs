/*
 * Data contract for one stored document record. It carries identifiers, cloud and local file
 * locations, deletion, sync and replication flags, category and thumbnail details, web address,
 * originator, upload status and nested bookmark details. SaveDocumentRequest sends a list of
 * these.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class DocumentDetail
    {
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string CloudFileName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public int? DocumentType { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset creation date arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public bool RequiredToSync { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string ThbId { get; set; }
        [DataMember]
        public string WebAddress { get; set; }
        /// <summary>
        /// Nullable upload status; null means no status was supplied, which is distinct from every
        /// enum value.
        /// </summary>
        [DataMember]
        public CloudUploadStatus? CloudDocumentStatus { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public Guid UniqueIdentifier { get; set; }
        [DataMember]
        public bool CanRequestDocument { get; set; }
        [DataMember]
        public bool IsNewDocument { get; set; }
        /// <summary>
        /// ReplicateToVessel is a nullable bool and IsReplicateToVesssel is a plain bool. They are
        /// separate members and are serialized independently.
        /// </summary>
        [DataMember]
        public bool? ReplicateToVessel { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public string DmfId { get; set; }
        /// <summary>
        /// Carried as a string here, whereas the cloud document contracts use the DocumentFileType
        /// enum for the same idea.
        /// </summary>
        [DataMember]
        public string DocumentFileType { get; set; }
        /// <summary>
        /// Nothing initializes this nested object, so it can be null.
        /// </summary>
        [DataMember]
        public DocManFileMarkDetails FileAttributeDetails { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public bool IsReplicateToVesssel { get; set; }
    }
}
