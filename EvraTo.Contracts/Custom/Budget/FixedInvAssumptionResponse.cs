/*
 * Returns one fixed-cost assumption row as a data contract, keyed by four string identifiers and
 * carrying a single decimal cost in FixInvAssumCost.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class FixedInvAssumptionResponse
    {
        [DataMember]
        public string FixInvCostId { get; set; }
        [DataMember]
        public string FixInvDetId { get; set; }
        [DataMember]
        public string CostsplitupId { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public decimal FixInvAssumCost { get; set; }
    }
}
