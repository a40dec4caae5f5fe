/*
 * Carries one cost split-up row of a technical cost budget as a data contract. It holds the row's
 * chart template position, its costs, its budget summary fields and its completion status.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class TechnicalCostSplitUp
    {
        [DataMember]
        public string ChartTemplateId { get; set; }
        [DataMember]
        public string CostSplitUpId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DescriptionDetails { get; set; }
        /// <summary>
        /// OperationalCost, Cost, UnitCost, PreviousBudgetCost and ActualsAmount are separate
        /// non-nullable decimals. None is derived from another here, and each is 0 when not set.
        /// </summary>
        [DataMember]
        public decimal OperationalCost { get; set; }
        [DataMember]
        public int Year { get; set; }
        [DataMember]
        public decimal Cost { get; set; }
        /// <summary>
        /// Quantity and Size are strings, so a product such as Quantity times UnitCost needs
        /// parsing first.
        /// </summary>
        [DataMember]
        public string Quantity { get; set; }
        [DataMember]
        public string Size { get; set; }
        [DataMember]
        public decimal UnitCost { get; set; }
        [DataMember]
        public decimal PreviousBudgetCost { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public bool IsPosting { get; set; }
        /// <summary>
        /// TemplateLevel is a double, unlike the other numeric members.
        /// </summary>
        [DataMember]
        public double TemplateLevel { get; set; }
        [DataMember]
        public string ParentChartTemplateId { get; set; }
        [DataMember]
        public bool IsSplitUp { get; set; }
        [DataMember]
        public bool IsNewlyAdded { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string BudgetSummaryAccountCode { get; set; }
        [DataMember]
        public decimal BudgetSummaryCost { get; set; }
        [DataMember]
        public string BudgetSummaryId { get; set; }
        [DataMember]
        public int SortOrder { get; set; }
        [DataMember]
        public decimal ActualsAmount { get; set; }
        /// <summary>
        /// BudgetCompletionStatus is a non-nullable enum, so when not set it holds its zero value.
        /// BudgetCompletionStatusCode is a separate string, and nothing here keeps the two in step.
        /// </summary>
        [DataMember]
        public BudgetCompletionStatus BudgetCompletionStatus { get; set; }
        [DataMember]
        public int YearId { get; set; }
        [DataMember]
        public string BudgetSummaryRemarks { get; set; }
        /// <summary>
        /// IncrDecrPercentage and UpdatedCost are nullable, so a row can leave both unset.
        /// </summary>
        [DataMember]
        public decimal? IncrDecrPercentage { get; set; }
        [DataMember]
        public decimal? UpdatedCost { get; set; }
        [DataMember]
        public string DataSource { get; set; }
        [DataMember]
        public string BudgetCompletionStatusCode { get; set; }
    }
}
