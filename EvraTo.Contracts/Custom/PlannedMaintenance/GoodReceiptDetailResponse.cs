/*
 * Describes one order line on a goods receipt. It covers the ordered part and its identifiers, the
 * quantities ordered, received, damaged and used, certificate and quality flags, component and
 * catalogue links, inventory weight, volume and hazard data, and stock thresholds. No member sets
 * an explicit Name or Order, so the property names are the wire names. Renaming any property
 * breaks senders and receivers that still use the old name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GoodReceiptDetailResponse
    {
        /// <summary>
        /// Status and Priority point to the shared purchasing enums through a fully qualified
        /// global:: path. Both are nullable, so null means the value is unset.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? Status { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string PartName { get; set; }
        /// <summary>
        /// QuantityOrdered, OrderLineNumber and PartsUsedQuantity are plain ints and read 0 when
        /// unset. ReceivedQty, DamagedQuantity and the other counts below are nullable and read
        /// null.
        /// </summary>
        [DataMember]
        public int QuantityOrdered { get; set; }
        [DataMember]
        public DateTime? WarrantyDate { get; set; }
        /// <summary>
        /// CertificateReceived and CertificateRequired are nullable bools, so null is a third state
        /// distinct from false.
        /// </summary>
        [DataMember]
        public bool? CertificateReceived { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerRefNo { get; set; }
        [DataMember]
        public string PlateSheetNo { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string ReceivedPort { get; set; }
        [DataMember]
        public int? ReceivedQty { get; set; }
        /// <summary>
        /// Nothing here keeps DamagedQuantity within ReceivedQty or ReceivedQty within
        /// QuantityOrdered. Any such limit has to come from the code that fills this object.
        /// </summary>
        [DataMember]
        public int? DamagedQuantity { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string VivId { get; set; }
        /// <summary>
        /// PoorQuality and IncorrectItem are plain bools, so an unset value reads false.
        /// </summary>
        [DataMember]
        public bool PoorQuality { get; set; }
        [DataMember]
        public bool? CertificateRequired { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public string ComponentMaker { get; set; }
        [DataMember]
        public string ComponentModel { get; set; }
        [DataMember]
        public bool IncorrectItem { get; set; }
        [DataMember]
        public int OrderLineNumber { get; set; }
        /// <summary>
        /// PackingQuality is a nullable int, and the meaning of its values is not defined here.
        /// </summary>
        [DataMember]
        public int? PackingQuality { get; set; }
        [DataMember]
        public int? PreviouslyReceivedQuantity { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public int PartsUsedQuantity { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? Priority { get; set; }
        [DataMember]
        public string DangerousGoodsDescription { get; set; }
        [DataMember]
        public string DangerousGoodsId { get; set; }
        [DataMember]
        public bool IncludeInventoryInStockReport { get; set; }
        /// <summary>
        /// InventoryVolume and InventoryWeight each keep their unit in a separate string, so the
        /// number and its unit are set independently.
        /// </summary>
        [DataMember]
        public decimal? InventoryVolume { get; set; }
        [DataMember]
        public string InventoryVolumeMeasurementUnit { get; set; }
        [DataMember]
        public decimal? InventoryWeight { get; set; }
        [DataMember]
        public string InventoryWeightMeasurementUnit { get; set; }
        [DataMember]
        public bool IsInventoryDangerousGoods { get; set; }
        [DataMember]
        public string OdsGasType { get; set; }
        [DataMember]
        public string OdsGasTypeId { get; set; }
        [DataMember]
        public string RemarkForDamagedQuantity { get; set; }
        [DataMember]
        public string RentedCompany { get; set; }
        [DataMember]
        public string RentedCompanyId { get; set; }
        [DataMember]
        public string SubstanceName { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public int? QuantityRequested { get; set; }
        [DataMember]
        public int? PreviouslyDamagedQuantity { get; set; }
        /// <summary>
        /// ROB, UnitCost and the minimum quantities are nullable, so null means the value is
        /// unknown rather than zero.
        /// </summary>
        [DataMember]
        public int? ROB { get; set; }
        [DataMember]
        public decimal? UnitCost { get; set; }
        [DataMember]
        public int? TechMinQty { get; set; }
        [DataMember]
        public int? OperationalMinQty { get; set; }
        [DataMember]
        public int? MinReorderLevel { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public string CatalogueName { get; set; }
        /// <summary>
        /// AttachmentCount and MappedUniqueIdentifierCount are plain ints and read 0 when unset.
        /// </summary>
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public bool TrackSerialNumber { get; set; }
        [DataMember]
        public int MappedUniqueIdentifierCount { get; set; }
        [DataMember]
        public string CidId { get; set; }
        [DataMember]
        public string VlkCatalogItemSourceId { get; set; }
        [DataMember]
        public string CatalogItemSourceId { get; set; }
        [DataMember]
        public string CatalogSourceId { get; set; }
        [DataMember]
        public string VlkIdCatalogSource { get; set; }
    }
}
