/*
 * Describes one spare part row from a spare part search: maker reference, inventory name, drawing
 * position, on-board and allocated stock, minimum and reorder levels, criticality, price,
 * operational impact, and counts of mapped components and pending spares. Each row can carry its
 * location details and mapped components as lists. SparePurchaseBasketRequest sends rows of this
 * same type back as input.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchSparePartResponse
    {
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        /// <summary>
        /// RemainingOnBoard and the other stock levels are int?, so null differs from zero.
        /// MappedComponentsCount and PendingSparesCount below are plain int and read as 0 when
        /// unset.
        /// </summary>
        [DataMember]
        public int? RemainingOnBoard { get; set; }
        [DataMember]
        public int? TotalAllocatedQuantity { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public decimal? EstimatedPrice { get; set; }
        [DataMember]
        public bool? IsCertificateRequired { get; set; }
        [DataMember]
        public bool? IsDangerousGoods { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public int? MinimumStock { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public bool? IsTechnicalCritical { get; set; }
        [DataMember]
        public int MappedComponentsCount { get; set; }
        [DataMember]
        public string ParId { get; set; }
        [DataMember]
        public int PendingSparesCount { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public int? RecommendedROB { get; set; }
        [DataMember]
        public bool? IsOperationalCritical { get; set; }
        [DataMember]
        public int? TechnicalMinimumStock { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public bool? IsConsumable { get; set; }
        [DataMember]
        public int? NumberFitted { get; set; }
        [DataMember]
        public string ParentPtrId { get; set; }
        [DataMember]
        public int? RequestedQuantity { get; set; }
        [DataMember]
        public int? MinimumReorderLevel { get; set; }
        [DataMember]
        public string OperationalImpactDesc { get; set; }
        [DataMember]
        public string OperationalImpactName { get; set; }
        [DataMember]
        public int? ReconditionedStockValue { get; set; }
        [DataMember]
        public string Remark { get; set; }
        /// <summary>
        /// VesselInventoryLocationDetails and MappedComponents are lists that deserialize as null
        /// when absent, so a reader must check before iterating.
        /// </summary>
        [DataMember]
        public List<VesselInventoryLocation> VesselInventoryLocationDetails { get; set; }
        [DataMember]
        public int? NewStockValue { get; set; }
        [DataMember]
        public int? UsedStockValue { get; set; }
        /// <summary>
        /// IsDeleted is a plain bool, so a row that leaves it out reads as not deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public List<VesselInventoryEquip> MappedComponents { get; set; }
    }
}
