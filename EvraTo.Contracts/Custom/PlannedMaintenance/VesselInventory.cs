/*
 * Describes one spare or consumable item held in a vessel's inventory: identity and catalogue
 * links, stock thresholds and counts, costs, criticality, dangerous goods and certificate data,
 * shelf life, weight and volume, rental details and serial tracking. Child lists carry alternative
 * part numbers, the components the item is mapped to, its stock per location, serial identifiers
 * and barcodes. The many nullable members let an item leave thresholds and flags unset instead of
 * sending zero or false, and every list starts null until assigned or received.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class VesselInventory
    {
        /// <summary>
        /// No DataMember here sets an explicit Name, so each property name is its serialized name;
        /// renaming any member changes the wire contract.
        /// </summary>
        [DataMember]
        public string DrawingPosition { get; set; }
        /// <summary>
        /// Non-nullable flags such as IsConsumable read as false when not sent, unlike the nullable
        /// IsCritical beside them.
        /// </summary>
        [DataMember]
        public bool IsConsumable { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        /// <summary>
        /// MinimumReorderLevel, MaximumReorderLevel, MinimumStock, OperationalMinimumStock,
        /// TechnicalMinimumStock and RecommendedROB are independent nullable ints; nothing in this
        /// class checks that a minimum stays below a maximum.
        /// </summary>
        [DataMember]
        public int? MinimumReorderLevel { get; set; }
        [DataMember]
        public int? MinimumStock { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public int? RecommendedROB { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public List<AlternativePartNumber> AlternativePartNumberDetails { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string DangerousGoods { get; set; }
        [DataMember]
        public string DglId { get; set; }
        [DataMember]
        public decimal? EstimatedCost { get; set; }
        [DataMember]
        public string HarmonizedNumber { get; set; }
        [DataMember]
        public decimal? HarmonizedWeight { get; set; }
        [DataMember]
        public bool? IsCertificateRequired { get; set; }
        [DataMember]
        public bool? IsDangerousGoods { get; set; }
        [DataMember]
        public List<VesselInventoryEquip> MappedComponents { get; set; }
        /// <summary>
        /// Nullable total held separately from the per-location quantities in
        /// VesselInventoryLocationDetails; this class does not keep the two in step.
        /// </summary>
        [DataMember]
        public int? RemainingOnBoard { get; set; }
        [DataMember]
        public List<VesselInventoryLocation> VesselInventoryLocationDetails { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public int? TechnicalMinimumStock { get; set; }
        [DataMember]
        public List<SpareSerialNumberDetailResponse> UniqueIdentifiers { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public decimal? AverageCost { get; set; }
        [DataMember]
        public bool? IncludeInStockReport { get; set; }
        [DataMember]
        public DateTime? LastPurchaseDate { get; set; }
        [DataMember]
        public List<InventoryBarcode> InventoryBarcodes { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool? IsOperationalCritical { get; set; }
        [DataMember]
        public bool? IsTechnicalCritical { get; set; }
        /// <summary>
        /// A nullable number whose unit travels separately as ShelfLifeDurationUnit and
        /// MlaIdShelfLifeDuration.
        /// </summary>
        [DataMember]
        public int? ShelfLifeDuration { get; set; }
        [DataMember]
        public string ShelfLifeDurationUnit { get; set; }
        [DataMember]
        public string ParId { get; set; }
        [DataMember]
        public string MlaIdOperationType { get; set; }
        [DataMember]
        public int? MaximumReorderLevel { get; set; }
        [DataMember]
        public bool IsSpareImageAvailable { get; set; }
        [DataMember]
        public string CatalogueItemId { get; set; }
        [DataMember]
        public string CatalogueName { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
        [DataMember]
        public string WeightMeasurementUnitId { get; set; }
        [DataMember]
        public decimal? Volume { get; set; }
        [DataMember]
        public string VolumeMeasuementUnitId { get; set; }
        [DataMember]
        public string MlaIdShelfLifeDuration { get; set; }
        [DataMember]
        public int? LeadDays { get; set; }
        [DataMember]
        public int? ConsumptionRate { get; set; }
        [DataMember]
        public int? AverageLeadTimeInDays { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
        /// <summary>
        /// IsRented is a plain bool, while RentedCompanyName and RentedCompanyId are strings that
        /// may be null whatever its value.
        /// </summary>
        [DataMember]
        public bool IsRented { get; set; }
        [DataMember]
        public bool TrackSerialNumber { get; set; }
        [DataMember]
        public string RentedCompanyName { get; set; }
        [DataMember]
        public string RentedCompanyId { get; set; }
        [DataMember]
        public string EncIdRefrigerantType { get; set; }
        [DataMember]
        public string SubstanceName { get; set; }
        [DataMember]
        public string VlkIdCatalogSource { get; set; }
        [DataMember]
        public string CatalogItemSourceId { get; set; }
    }
}
