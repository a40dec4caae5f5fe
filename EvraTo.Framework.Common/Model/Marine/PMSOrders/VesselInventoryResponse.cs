/*
 * Describes one vessel inventory part as a wide serializable row: identity and catalogue links,
 * component and maker data, stock levels, pricing, supplier and marketplace flags. Most numbers
 * and flags are nullable, so null marks a value that was not supplied; OrderLineNumber and the
 * block of plain bool flags near the end are always sent, with 0 or false when unset. Quantities
 * use int? except QuantityRequiredAsPerOPR and QuantityRequiredasPerTech, which are float?. Prices
 * are decimal? except UnitCost, which travels as a string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class VesselInventoryResponse
    {
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public int? QuantityRequired { get; set; }
        [DataMember]
        public string CatalogueItemId { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MeasurUnit { get; set; }
        /// <summary>
        /// The only non-nullable int in this type, so an unset value reads 0.
        /// </summary>
        [DataMember]
        public int OrderLineNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// QuantityROB and the other int? stock figures such as MinimunStock and
        /// RecommendedQuantity keep null distinct from a real zero count.
        /// </summary>
        [DataMember]
        public int? QuantityROB { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public decimal? EstimatedPrice { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string ModelName { get; set; }
        [DataMember]
        public int? PendingOrderCount { get; set; }
        [DataMember]
        public int? MinimunStock { get; set; }
        [DataMember]
        public int? RecommendedQuantity { get; set; }
        /// <summary>
        /// UnitCost is a string, unlike the decimal? EstimatedPrice, LastPurchaseCost and
        /// VivUnitPrice, so it needs parsing before any arithmetic.
        /// </summary>
        [DataMember]
        public string UnitCost { get; set; }
        [DataMember]
        public bool? IsDangerousGood { get; set; }
        [DataMember]
        public decimal? LastPurchaseCost { get; set; }
        [DataMember]
        public string CatalogItemSourceId { get; set; }
        [DataMember]
        public string CatalogueName { get; set; }
        [DataMember]
        public string DangerousGoodType { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public int? ExtraStock { get; set; }
        [DataMember]
        public bool? IsOperationalCritical { get; set; }
        [DataMember]
        public bool? IsTechnicalCritical { get; set; }
        [DataMember]
        public int? NewROBQuantity { get; set; }
        [DataMember]
        public int? OperationalMinimumQuantity { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public bool? PartHasImage { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public int? QuantityEnquired { get; set; }
        /// <summary>
        /// float? keeps about seven significant digits, so large or fractional required quantities
        /// can round; the int? quantities do not.
        /// </summary>
        [DataMember]
        public float? QuantityRequiredAsPerOPR { get; set; }
        [DataMember]
        public float? QuantityRequiredasPerTech { get; set; }
        [DataMember]
        public int? ReconditionedROBQuantity { get; set; }
        [DataMember]
        public int? ReorderLevel { get; set; }
        [DataMember]
        public string Suppliers { get; set; }
        [DataMember]
        public int? TechnicalMinimumQuantity { get; set; }
        [DataMember]
        public string VlkIdCatalogSource { get; set; }
        [DataMember]
        public string ComponentMaker { get; set; }
        [DataMember]
        public string ComponentPostion { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
        [DataMember]
        public string BelvitoCategoryId { get; set; }
        [DataMember]
        public string CatalogName { get; set; }
        [DataMember]
        public string CatalogueSourceId { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public string CurrencyName { get; set; }
        /// <summary>
        /// A string, not a bool, so its content is passed through as text.
        /// </summary>
        [DataMember]
        public string HasSpareReminder { get; set; }
        /// <summary>
        /// These six flags are plain bool: they are always emitted and cannot express an unknown
        /// state, unlike the bool? flags above.
        /// </summary>
        [DataMember]
        public bool IsBelvitoCatalogItemMapped { get; set; }
        [DataMember]
        public bool IsItemAvailableInWapp { get; set; }
        [DataMember]
        public bool IsItemNotValidatedWithMarketPlace { get; set; }
        [DataMember]
        public bool IsItemWithNoSupplier { get; set; }
        [DataMember]
        public bool IsSorted { get; set; }
        [DataMember]
        public bool ItemNotFoundInMarketPlace { get; set; }
        /// <summary>
        /// Carried as a string rather than DateTime, so no date parsing happens during
        /// deserialization.
        /// </summary>
        [DataMember]
        public string MaintSystemLastUsedTimestamp { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string MakerRank { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        /// <summary>
        /// MakerRank and OrderedSupplierRank are strings, so comparing them orders by text unless
        /// they are converted first.
        /// </summary>
        [DataMember]
        public string OrderedSupplierRank { get; set; }
        [DataMember]
        public string SparesMarkup { get; set; }
        [DataMember]
        public int? SupplierDocumentNumber { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public decimal? VivUnitPrice { get; set; }
        [DataMember]
        public DateTime? WarrantyDate { get; set; }
        [DataMember]
        public int? MaximumReorderLevel { get; set; }
        [DataMember]
        public string OperationImpactName { get; set; }
        [DataMember]
        public string OperationImpactDesc { get; set; }
    }
}
