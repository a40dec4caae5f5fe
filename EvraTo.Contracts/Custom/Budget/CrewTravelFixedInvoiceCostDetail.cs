/*
 * Carries the header settings for the crew travel fixed invoice costs of a budget option:
 * currency, bid year and month, view, and copy and difference flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class CrewTravelFixedInvoiceCostDetail
    {
        [DataMember]
        public bool? CanChangeBudgetOptionStatus { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public bool IsFixedOrNonFixedInvoice { get; set; }
        [DataMember]
        public int BidBudgetYear { get; set; }
        /// <summary>
        /// A decimal while BidBudgetYear is an int; both read 0 when omitted.
        /// </summary>
        [DataMember]
        public decimal BidBudgetMonth { get; set; }
        [DataMember]
        public string ViewId { get; set; }
        [DataMember]
        public bool IsCopyFromAssumption { get; set; }
        [DataMember]
        public bool HasCostDifference { get; set; }
    }
}
