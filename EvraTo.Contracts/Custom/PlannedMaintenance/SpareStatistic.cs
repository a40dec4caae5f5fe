/*
 * Holds summary figures for one spare: consumption rate, allocated quantity, on-board count,
 * counts in new and reconditioned condition, and pending orders. Each figure is int?, so null
 * stays distinct from zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SpareStatistic
    {
        [DataMember]
        public int? ConsumptionRate { get; set; }
        [DataMember]
        public int? TotalAllocatedQuantity { get; set; }
        [DataMember]
        public int? Rob { get; set; }
        [DataMember]
        public int? NewConditionCount { get; set; }
        [DataMember]
        public int? ReconditionedCount { get; set; }
        [DataMember]
        public int? PendingOrdersCount { get; set; }
    }
}
