/*
 * Describes one spare part used or needed for a defect work order: identity and drawing
 * references, quantities and stock figures, pricing, criticality, reorder marking and source ids.
 * Each stock and quantity member is a separate nullable int that is not derived from any other
 * here, so a consumer must set every one it relies on.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectReportWorkOrderPartsUsed
    {
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string Condition { get; set; }
        [DataMember]
        public string DrawingPositionNumber { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        /// <summary>
        /// Quantities are nullable ints, so null (not supplied) differs from 0.
        /// </summary>
        [DataMember]
        public int? QuantityUsed { get; set; }
        [DataMember]
        public string SpareType { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public string PilId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public int? ReorderQuantity { get; set; }
        [DataMember]
        public int? Stock { get; set; }
        [DataMember]
        public string DrpId { get; set; }
        [DataMember]
        public string DrwId { get; set; }
        [DataMember]
        public string PltId { get; set; }
        /// <summary>
        /// AdjustStock, AvailableStock, TotalBlockedQuantity and AllocatedSpare are stored
        /// independently, and the contract does not compute one from the others.
        /// </summary>
        [DataMember]
        public int? AdjustStock { get; set; }
        [DataMember]
        public int? AvailableStock { get; set; }
        [DataMember]
        public int? TotalBlockedQuantity { get; set; }
        [DataMember]
        public int? AllocatedSpare { get; set; }
        [DataMember]
        public int? PendingOrderCount { get; set; }
        [DataMember]
        public int? ConsumptionRate { get; set; }
        [DataMember]
        public int? QuantityRob { get; set; }
        [DataMember]
        public int? QuantityRequired { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public int? VesselStock { get; set; }
        [DataMember]
        public int? PendingOrderQty { get; set; }
        /// <summary>
        /// CurrencyId is a separate string from TotalSparesPrice, so the price alone carries no
        /// currency.
        /// </summary>
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public decimal? TotalSparesPrice { get; set; }
        /// <summary>
        /// Non-nullable, so a part that is not marked reads as false.
        /// </summary>
        [DataMember]
        public bool IsMarkedForReorder { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// SourceTypeId and SourceId are a pair of strings, and both are null when not given.
        /// </summary>
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
    }
}
