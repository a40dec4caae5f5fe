/*
 * Response contract giving stock and ordering figures for one part as nullable ints, plus a
 * nullable last purchase cost, a criticality flag and a condition identifier.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WarehouseMgmtPartResponse
    {
        /// <summary>
        /// Every quantity is nullable, so null arrives distinct from 0, and arithmetic across these
        /// needs a rule for null.
        /// </summary>
        [DataMember]
        public int? AdjustQuantity { get; set; }
        [DataMember]
        public int? CurrentStock { get; set; }
        [DataMember]
        public int? DeliveryTime { get; set; }
        [DataMember]
        public int? EnqQty { get; set; }
        [DataMember]
        public decimal? LastPurchCost { get; set; }
        [DataMember]
        public int? NewStockQty { get; set; }
        [DataMember]
        public int? PendingOrderQty { get; set; }
        [DataMember]
        public int? ROB { get; set; }
        [DataMember]
        public int? TotalAllocatedQty { get; set; }
        [DataMember]
        public bool? VivCritical { get; set; }
        [DataMember]
        public string PartConditionid { get; set; }
    }
}
