/*
 * Describes one part row from a part search: name, drawing position and maker reference, the
 * quantities required, fitted and used, stock levels, criticality, reorder and blocking state,
 * prices and serial number. Most numeric fields are int?, so null stays distinct from zero. A few,
 * such as MinimunStock, are non-nullable.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchPartResponse
    {
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        /// <summary>
        /// QuantityRequired is float? while the other quantities are int?, so only this field can
        /// hold a fraction.
        /// </summary>
        [DataMember]
        public float? QuantityRequired { get; set; }
        [DataMember]
        public int? QuantityROB { get; set; }
        [DataMember]
        public string PartId { get; set; }
        /// <summary>
        /// MeasurUnit is the wire element name exactly as spelled, since no Name is set on the
        /// attribute.
        /// </summary>
        [DataMember]
        public string MeasurUnit { get; set; }
        [DataMember]
        public string Condition { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public int? NumberFitted { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string PilId { get; set; }
        [DataMember]
        public int? AvailableStock { get; set; }
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public int? QuantityUsed { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// EstimatedPrice and TotalSparesPrice use decimal?, so amounts keep exact decimal digits
        /// instead of the rounding that float would bring.
        /// </summary>
        [DataMember]
        public decimal? EstimatedPrice { get; set; }
        [DataMember]
        public int? PendingOrderCount { get; set; }
        [DataMember]
        public bool? IsCertificateRequired { get; set; }
        [DataMember]
        public bool? IsDangerousGoods { get; set; }
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public string PartType { get; set; }
        [DataMember]
        public int? AdjustStock { get; set; }
        /// <summary>
        /// IsMarkedForReorder and MinimunStock are non-nullable, so an unset value reads as false
        /// or 0 rather than null. MinimunStock keeps this spelling on the wire.
        /// </summary>
        [DataMember]
        public bool IsMarkedForReorder { get; set; }
        [DataMember]
        public int MinimunStock { get; set; }
        [DataMember]
        public string MlaIdPartType { get; set; }
        [DataMember]
        public int? ReorderQuantity { get; set; }
        [DataMember]
        public bool IsMappedToJob { get; set; }
        [DataMember]
        public int? NewStock { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public bool? IsRenewSpares { get; set; }
        [DataMember]
        public string PtsId { get; set; }
        [DataMember]
        public int? RecommendedQuantity { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string PwpId { get; set; }
        /// <summary>
        /// IsCritical, IsTechnicalCritical and IsOperationalCritical are separate bool? flags, and
        /// each can be null without affecting the others.
        /// </summary>
        [DataMember]
        public bool? IsTechnicalCritical { get; set; }
        [DataMember]
        public bool? IsOperationalCritical { get; set; }
        [DataMember]
        public int? TotalBlockedQuantity { get; set; }
        [DataMember]
        public int? AllocatedSpare { get; set; }
        [DataMember]
        public int? ConsumptionRate { get; set; }
        [DataMember]
        public int? BlockQuantity { get; set; }
        /// <summary>
        /// IsBlocked is non-nullable while BlockQuantity and TotalBlockedQuantity are nullable. The
        /// flag therefore always has a value even when the counts are null.
        /// </summary>
        [DataMember]
        public bool IsBlocked { get; set; }
        [DataMember]
        public int? VesselStock { get; set; }
        [DataMember]
        public decimal? TotalSparesPrice { get; set; }
        /// <summary>
        /// AlternativePartNumber is int? here, whereas the component search response keeps
        /// AlternativeNumber as a string.
        /// </summary>
        [DataMember]
        public int? AlternativePartNumber { get; set; }
        [DataMember]
        public bool IsPartSelectable { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string SsnId { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
    }
}
