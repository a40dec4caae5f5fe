/*
 * Carries a bid request's id and number, its crew complement count, a direct-employment flag and a
 * count of budget details, as a serializable data contract with no behaviour.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BidRequestDetailToCreateOption
    {
        [DataMember]
        public string BidRequestId { get; set; }
        [DataMember]
        public string BidRequestNumber { get; set; }
        [DataMember]
        public int CrewComplementCount { get; set; }
        [DataMember]
        public bool IsDirectEmployment { get; set; }
        [DataMember]
        public int BudgetDetailsCount { get; set; }
    }
}
