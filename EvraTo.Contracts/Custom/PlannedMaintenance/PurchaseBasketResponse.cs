/*
 * Serializable purchase-basket line for one inventory item. It holds component and part details,
 * stock figures (ROB, minimum, reorder, recommended and pending amounts), the last cost,
 * criticality flags, request details and operation impact text. Every number, flag and date is
 * nullable, so null marks a value that was not supplied, as distinct from zero or false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PurchaseBasketResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public bool? IsDangerousGoods { get; set; }
        /// <summary>
        /// Nullable decimal, so a missing cost stays null rather than zero.
        /// </summary>
        [DataMember]
        public decimal? LastPurchaseCost { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public int? OperationalMinStock { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        /// <summary>
        /// ROB and RecommendedROB are ints, so fractional quantities cannot be represented in this
        /// contract.
        /// </summary>
        [DataMember]
        public int? ROB { get; set; }
        [DataMember]
        public int? ReorderLevelQuantity { get; set; }
        [DataMember]
        public int? RequestedQuantity { get; set; }
        [DataMember]
        public int? TechnicalMinStock { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        /// <summary>
        /// Three separate nullable critical flags are sent, and nothing in this type ties
        /// IsCritical to the technical and operational ones.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public bool? IsTechnicalCritical { get; set; }
        [DataMember]
        public bool? IsOperationalCritical { get; set; }
        [DataMember]
        public int? MinimumStock { get; set; }
        [DataMember]
        public int? RecommendedROB { get; set; }
        [DataMember]
        public int? PendingOrders { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string PurchaseBasketId { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public string Remark { get; set; }
        /// <summary>
        /// Nullable, so an undated request stays null.
        /// </summary>
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public string OperationImpactName { get; set; }
        [DataMember]
        public string OperationImpactDesc { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
