/*
 * Carries one victualling cost line of a budget option: rate, days, overlap and crew counts,
 * totals, the matching assumption rate and total, and its cost split-up and sort order.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetVictuallingCost
    {
        [DataMember]
        public string VictuallingCostId { get; set; }
        [DataMember]
        public decimal? VictuallingRate { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public int? NumberOfDays { get; set; }
        [DataMember]
        public decimal? OverlapPercentage { get; set; }
        [DataMember]
        public int? AdditionalCrew { get; set; }
        [DataMember]
        public int? CrewComplement { get; set; }
        [DataMember]
        public string CrewComplementId { get; set; }
        /// <summary>
        /// SummaryTotal and VicTotal are separate fields; nothing in this class computes either
        /// from rate, days or crew.
        /// </summary>
        [DataMember]
        public decimal? SummaryTotal { get; set; }
        [DataMember]
        public string ChartTemplateSliptUpId { get; set; }
        [DataMember]
        public string BudgetSummaryId { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted year reads as 0.
        /// </summary>
        [DataMember]
        public int BudgetFromYear { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// Assumption values sit beside the live rate and total; IsCopyFromAssumption is only a
        /// flag and this class copies nothing itself.
        /// </summary>
        [DataMember]
        public decimal? AssumptionVictuallingRate { get; set; }
        [DataMember]
        public decimal? AssumptionSummaryTotal { get; set; }
        [DataMember]
        public bool IsCopyFromAssumption { get; set; }
        [DataMember]
        public decimal? VicTotal { get; set; }
        [DataMember]
        public BudVictualingItemType VicItemType { get; set; }
        [DataMember]
        public string CostSplitupId { get; set; }
        [DataMember]
        public string CostSplitupName { get; set; }
        /// <summary>
        /// Decimal sort key, so a position such as 2.5 can sit between whole numbers.
        /// </summary>
        [DataMember]
        public decimal CtsSortOrder { get; set; }
    }
}
