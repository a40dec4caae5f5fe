/*
 * A stock quantity held under one condition id, as a nullable decimal.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ConditionBasedStock
    {
        [DataMember]
        public string ConditionId { get; set; }
        [DataMember]
        public decimal? Quantity { get; set; }
    }
}
