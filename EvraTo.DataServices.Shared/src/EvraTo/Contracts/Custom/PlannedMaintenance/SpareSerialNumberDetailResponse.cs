/*
 * One serialized spare item: serial number and description, status and condition ids with text,
 * location, source, unit and company, volume, expiry date, rental, deletion and certificate flags,
 * an attachment count, a row identifier and an optional nested barcode record.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SpareSerialNumberDetailResponse
    {
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string SerialNumberDescription { get; set; }
        /// <summary>
        /// Plain int count; 0 when not set.
        /// </summary>
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public string Condition { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// Certificate received and uploaded are two separate flags, each false unless set.
        /// </summary>
        [DataMember]
        public bool IsCertificateReceived { get; set; }
        [DataMember]
        public bool IsCertificateUploaded { get; set; }
        [DataMember]
        public bool IsRented { get; set; }
        [DataMember]
        public string LocationDescription { get; set; }
        [DataMember]
        public string ConditionId { get; set; }
        [DataMember]
        public Guid RowIdentifier { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public decimal? Volume { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string Manufacturer { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string PilIdLocation { get; set; }
        [DataMember]
        public string SourceDescription { get; set; }
        [DataMember]
        public string SsnId { get; set; }
        [DataMember]
        public string UnitDescription { get; set; }
        [DataMember]
        public string UnitId { get; set; }
        /// <summary>
        /// Nested barcode record serialized inline; null when not filled.
        /// </summary>
        [DataMember]
        public InventoryBarcode BarcodeDetail { get; set; }
        [DataMember]
        public string LocationHierarchy { get; set; }
        /// <summary>
        /// Nullable; null means no expiry date is set.
        /// </summary>
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
    }
}
