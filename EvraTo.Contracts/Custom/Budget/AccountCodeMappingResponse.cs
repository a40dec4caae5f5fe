/*
 * Maps one budget account to an operational account within a chart, with the costs and completion
 * status attached to that mapping.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class AccountCodeMappingResponse
    {
        /// <summary>
        /// Costs are nullable decimals, so lifted arithmetic propagates null: OperationalCost 100
        /// plus a null AdjustmentCost gives null, not 100.
        /// </summary>
        [DataMember]
        public decimal? AdjustmentCost { get; set; }
        [DataMember]
        public decimal? AssumptionCost { get; set; }
        [DataMember]
        public string BudgetAccountDescription { get; set; }
        [DataMember]
        public string BudgetAccountId { get; set; }
        [DataMember]
        public string BudgetChartHeaderId { get; set; }
        /// <summary>
        /// A non-nullable enum, so an absent value deserializes as the enum's zero value;
        /// BudgetCompletionStatusCode is a separate string not derived from it.
        /// </summary>
        [DataMember]
        public BudgetCompletionStatus BudgetCompletionStatus { get; set; }
        [DataMember]
        public string BudgetCompletionStatusCode { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public int? InvoiceType { get; set; }
        [DataMember]
        public string MappingAccountId { get; set; }
        [DataMember]
        public string OperationalAccountDescription { get; set; }
        [DataMember]
        public string OperationalAccountId { get; set; }
        [DataMember]
        public decimal? OperationalCost { get; set; }
        [DataMember]
        public decimal? PrevBudgetCost { get; set; }
    }
}
