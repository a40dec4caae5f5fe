/*
 * Describes an inventory item's stock at one location: new, reconditioned and used quantities with
 * an id for each, totals, stock thresholds, pending orders, and adjusted quantities with a
 * comment.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryDetailResponse
    {
        /// <summary>
        /// The three stock counts are nullable ints, so null means the count was not given rather
        /// than zero.
        /// </summary>
        [DataMember]
        public int? NewInventoryStock { get; set; }
        [DataMember]
        public int? ReconditionedInventoryStock { get; set; }
        [DataMember]
        public int? UsedInventoryStock { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        /// <summary>
        /// TotalQuantity and TotalLocationStock are nullable longs, while the counts are ints.
        /// Nothing here computes the totals or checks them against the counts: with counts of 3, 1
        /// and 2, the total is still whatever the sender sets, not 6.
        /// </summary>
        [DataMember]
        public long? TotalQuantity { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public string PltId { get; set; }
        [DataMember]
        public long? TotalLocationStock { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string LocationName { get; set; }
        [DataMember]
        public bool? IsOperationalCritical { get; set; }
        [DataMember]
        public bool? IsTechnicalCritical { get; set; }
        [DataMember]
        public int? MinimumStock { get; set; }
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public int? RecommendedROB { get; set; }
        [DataMember]
        public int? TechnicalMinimumStock { get; set; }
        [DataMember]
        public string AdjustComment { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public int? MinimumReorderLevel { get; set; }
        [DataMember]
        public int? PendingOrders { get; set; }
        /// <summary>
        /// PilId, ReconditionedPilId and UsedStockPilId are separate strings, and nothing here
        /// requires one of them when its matching count is set.
        /// </summary>
        [DataMember]
        public string PilId { get; set; }
        [DataMember]
        public string ReconditionedPilId { get; set; }
        [DataMember]
        public string UsedStockPilId { get; set; }
        [DataMember]
        public int? RemainingOnBoard { get; set; }
        /// <summary>
        /// The Adjust values are separate from the current counts, so setting one here does not
        /// change NewInventoryStock or the other counts.
        /// </summary>
        [DataMember]
        public int? AdjustNewInventoryStock { get; set; }
        [DataMember]
        public int? AdjustReconditionedInventoryStock { get; set; }
        [DataMember]
        public int? AdjustUsedInventoryStock { get; set; }
    }
}
