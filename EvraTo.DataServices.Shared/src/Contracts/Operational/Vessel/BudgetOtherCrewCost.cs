/*
 * Holds one other crew cost line in a budget option: year, scope, amounts, quantity, account,
 * currency, template split-up and flags. Nothing here calculates any amount, so the sender must
 * keep the figures consistent.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Operational.Vessel
{
    [DataContract]
    public class BudgetOtherCrewCost
    {
        [DataMember]
        public int? BudgetYear { get; set; }
        [DataMember]
        public string OtherCrewCostId { get; set; }
        [DataMember]
        public string ScopeId { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        /// <summary>
        /// OtherCrewCost, BudgetAssumptionCost and BudgetAmount are nullable decimals, so null is
        /// kept apart from zero.
        /// </summary>
        [DataMember]
        public decimal? OtherCrewCost { get; set; }
        [DataMember]
        public decimal? BudgetAssumptionCost { get; set; }
        [DataMember]
        public int? Quantity { get; set; }
        /// <summary>
        /// BudgetAmount is stored as sent and is not derived here from OtherCrewCost, Quantity or
        /// MultiplierAmount.
        /// </summary>
        [DataMember]
        public decimal? BudgetAmount { get; set; }
        [DataMember]
        public string BudgetSummaryId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string ChartTemplateSliptUpId { get; set; }
        [DataMember]
        public string ChartTemplateSliptUpDesc { get; set; }
        [DataMember]
        public string CostBasis { get; set; }
        [DataMember]
        public string Information { get; set; }
        /// <summary>
        /// BidBudgetYear is a separate nullable year next to BudgetYear.
        /// </summary>
        [DataMember]
        public int? BidBudgetYear { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        /// <summary>
        /// SortOrder is a nullable decimal, so fractional values can place a line between two
        /// others.
        /// </summary>
        [DataMember]
        public decimal? SortOrder { get; set; }
        [DataMember]
        public bool IsITF { get; set; }
        /// <summary>
        /// MultiplierAmount and BidBudgetMonths are non-nullable decimals that arrive as 0 when
        /// omitted. As decimals, they accept fractional values.
        /// </summary>
        [DataMember]
        public decimal MultiplierAmount { get; set; }
        /// <summary>
        /// IsMarkedForDelete, IsTemplateIncluded, IsCopyFromAssumption and IsITF are plain bools
        /// and default to false.
        /// </summary>
        [DataMember]
        public bool IsMarkedForDelete { get; set; }
        [DataMember]
        public decimal BidBudgetMonths { get; set; }
        [DataMember]
        public bool IsTemplateIncluded { get; set; }
        [DataMember]
        public bool IsCopyFromAssumption { get; set; }
    }
}
