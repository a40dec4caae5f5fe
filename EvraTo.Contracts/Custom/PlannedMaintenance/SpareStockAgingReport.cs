/*
 * Carries one row of a spare stock aging report across a DataContract boundary: condition type,
 * USD cost, an optional expiry date and a stock count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SpareStockAgingReport
    {
        [DataMember]
        public string ConditionType { get; set; }
        [DataMember]
        public decimal CostUSD { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public int Stock { get; set; }
    }
}
