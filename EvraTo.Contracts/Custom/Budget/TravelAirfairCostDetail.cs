/*
 * Holds one AirFair cost row keyed by header, detail and cost split-up ids, with a trading area
 * and a nationality. AirfairCost is nullable, so it can be absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class TravelAirfairCostDetail
    {
        [DataMember]
        public string AirFairCostId { get; set; }
        [DataMember]
        public string AirFairHeaderId { get; set; }
        [DataMember]
        public string AirFairDetId { get; set; }
        [DataMember]
        public string CostSplitupId { get; set; }
        [DataMember]
        public decimal? AirfairCost { get; set; }
        [DataMember]
        public string TradingAreaId { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
    }
}
