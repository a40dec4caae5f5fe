/*
 * Returns one search hit as a flat object. It mixes the component's own details (code, maker,
 * model, designer, serial number, system area, warranty, account codes), its counter flags and
 * last reading, and one inventory item with its stock figures. Maker, model, designer, department
 * and catalogue each arrive as both a display name and an id, so the caller has the text and the
 * key together.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentSearchResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SerialNo { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        /// <summary>
        /// IsCritical is a plain bool, while IsActive and IsDeleted below are nullable, so only
        /// those two can arrive unset.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public DateTime? WarrantyDate { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string AlternativeNumberType { get; set; }
        [DataMember]
        public string InventoryPlateSheetNumber { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public string CatalogueName { get; set; }
        /// <summary>
        /// The cost is a nullable decimal, so an unknown cost stays null rather than zero.
        /// </summary>
        [DataMember]
        public decimal? BaseUnitCost { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string InventoryId { get; set; }
        [DataMember]
        public string InventoryName { get; set; }
        [DataMember]
        public string InventoryMakerReferenceNumber { get; set; }
        [DataMember]
        public string InventoryDrawingPosition { get; set; }
        /// <summary>
        /// InventoryROB, InventoryNewStock and InventoryReconditionedStock are independent nullable
        /// integers. Nothing here ties one to the others, and any of them may be null.
        /// </summary>
        [DataMember]
        public int? InventoryROB { get; set; }
        [DataMember]
        public int? InventoryNewStock { get; set; }
        [DataMember]
        public int? InventoryReconditionedStock { get; set; }
        [DataMember]
        public string InventoryUnit { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        /// <summary>
        /// RunningHrs and LastReadingDate are both nullable, so either can be null independently of
        /// the other.
        /// </summary>
        [DataMember]
        public int? RunningHrs { get; set; }
        [DataMember]
        public DateTime? LastReadingDate { get; set; }
        [DataMember]
        public string SpareAccountCode { get; set; }
        [DataMember]
        public string SpareAccountCodeDescription { get; set; }
        [DataMember]
        public string ServiceAccountCode { get; set; }
        [DataMember]
        public string ServiceAccountCodeDescription { get; set; }
        /// <summary>
        /// These are three independent counter flags, and each defaults to false when omitted.
        /// </summary>
        [DataMember]
        public bool HasRunningHoursCounter { get; set; }
        [DataMember]
        public bool HasRevolutionsCounter { get; set; }
        [DataMember]
        public bool HasEventsCounter { get; set; }
        [DataMember]
        public bool IsContainingODS { get; set; }
        /// <summary>
        /// A missing basket count is null rather than zero. IsMarketPlaceActive below can likewise
        /// be unset.
        /// </summary>
        [DataMember]
        public int? PurchaseBasketItemCount { get; set; }
        [DataMember]
        public bool? IsMarketPlaceActive { get; set; }
    }
}
