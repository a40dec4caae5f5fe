/*
 * Pairs a MasterACC_ID with an optional TargetCost, which is null when no cost is given.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Resources
{
    [DataContract]
    public class BudgetOperationalChartsMapping
    {
        [DataMember]
        public decimal? TargetCost { get; set; }
        [DataMember]
        public string MasterACC_ID { get; set; }
    }
}
