/*
 * Describes an inventory item on a vessel: its reference numbers, stock thresholds, stock per
 * location, alternative part numbers and the components it is mapped to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryDetail
    {
        /// <summary>
        /// Each InventoryStockDetails entry gives one location's stock, split into new,
        /// reconditioned and used quantities.
        /// </summary>
        [DataMember]
        public List<InventoryStockDetails> StockDetails { get; set; }
        [DataMember]
        public List<AlternativePartNumber> AlternativePartNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        /// <summary>
        /// IsCritical and the stock thresholds are nullable, so null means the value is not set
        /// rather than false or zero.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public int? MinimumStock { get; set; }
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public int? RecommendedRob { get; set; }
        [DataMember]
        public int? ReorderLevel { get; set; }
        [DataMember]
        public int? TechnicalMinimumStock { get; set; }
        [DataMember]
        public string VivId { get; set; }
        /// <summary>
        /// Mapped components come both as full ComponentSearchResponse objects and as plain
        /// strings, and nothing here keeps the two lists in step.
        /// </summary>
        [DataMember]
        public List<ComponentSearchResponse> MappedComponentDetails { get; set; }
        [DataMember]
        public List<string> MappedComponents { get; set; }
    }
}
