/*
 * LLBLGen Pro entity for a stored document, holding metadata, the file bytes, cloud upload status
 * and folder, sync and migration markers, owner ids, and optional links to a data source, user,
 * technical document, inspection and vessel certificate.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Document;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class CloudDocumentEntity : EntityBase2
    {
        public string EttDesc { get; set; }
        public string EttId { get; set; }
        public string EttFileName { get; set; }
        public DateTime EttCreatedOn { get; set; }
        public string FkMatchedId { get; set; }
        /// <summary>
        /// Sequence and size are non-nullable ints and default to 0.
        /// </summary>
        public int EttSequence { get; set; }
        public bool IsFileSync { get; set; }
        /// <summary>
        /// No initializer, so this is null until assigned.
        /// </summary>
        public List<ThumbnailEntity> Thumbnails { get; set; }
        public string BudId { get; set; }
        public string CloudFolder { get; set; }
        /// <summary>
        /// A nullable enum; null means no cloud status has been recorded.
        /// </summary>
        public CloudUploadStatus? CloudStatus { get; set; }
        public string CmpId { get; set; }
        public string CoyId { get; set; }
        public string CrwId { get; set; }
        public string DstIdSourceType { get; set; }
        public bool EttCancelled { get; set; }
        public string EttCreatedBy { get; set; }
        public string EttFriendlyFileName { get; set; }
        public DateTime? EttOcrvalidationDate { get; set; }
        public int? EttOcrvalidationStatus { get; set; }
        public string EttReference1 { get; set; }
        public string EttReference2 { get; set; }
        public string EttReference3 { get; set; }
        public string EttReference4 { get; set; }
        public bool? EttReplicateToVessel { get; set; }
        public string EttScanSitId { get; set; }
        public int EttSize { get; set; }
        public string EttUpdatedBy { get; set; }
        public DateTime EttUpdatedOn { get; set; }
        public string EtxId { get; set; }
        /// <summary>
        /// Holds the whole file in memory, so large documents cost their full size per instance;
        /// EttSize is a separate field, and nothing here keeps it equal to this array's length.
        /// </summary>
        public byte[] FileData { get; set; }
        public bool? IsDestSync { get; set; }
        public int? MigrationStatus { get; set; }
        public Guid Rowguid { get; set; }
        public string VesId { get; set; }
        /// <summary>
        /// Navigation properties are null unless loaded; the matching ids are kept separately.
        /// </summary>
        public CloudDataSourceEntity CloudDataSource { get; set; }
        public UserDetailEntity UserDetail { get; set; }
        public TechnicalDocumentEntity TechnicalDocument { get; set; }
        public InspectionEntity Inspection { get; set; }
        public VescertificateEntity VesselCertificate { get; set; }
        /// <summary>
        /// Defaults to false, so it must be set explicitly to be true.
        /// </summary>
        public bool ByPassAutoAuditing { get; set; }
    }
}
