/*
 * Represents one row of a budget summary against a chart template: account code and description,
 * amount and year, low, average, median and high costs, projection and assumption figures, and
 * paging totals. Rows carry ParentId, ChildId and Level next to their own ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetSummaryDetail
    {
        /// <summary>
        /// With no Order set on DataMember, the serializer writes members in alphabetical order,
        /// not in the order declared here.
        /// </summary>
        [DataMember]
        public string ChartTemplateId { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public int? Year { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public decimal? OverlapPercentage { get; set; }
        /// <summary>
        /// Month is a nullable decimal rather than an integer, so fractional values pass through
        /// unchanged.
        /// </summary>
        [DataMember]
        public decimal? Month { get; set; }
        [DataMember]
        public decimal? LowCost { get; set; }
        [DataMember]
        public decimal? AvgCost { get; set; }
        [DataMember]
        public decimal? HighCost { get; set; }
        [DataMember]
        public int? Level { get; set; }
        [DataMember]
        public string ChildId { get; set; }
        [DataMember]
        public int? SequenceNumber { get; set; }
        [DataMember]
        public decimal? MedianCost { get; set; }
        /// <summary>
        /// Non-nullable, unlike Level and InvoiceType, so an omitted value reads back as 0 rather
        /// than null.
        /// </summary>
        [DataMember]
        public int NodeType { get; set; }
        [DataMember]
        public int? InvoiceType { get; set; }
        /// <summary>
        /// Sits on every row object; non-nullable, so it reads 0 when absent.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
        [DataMember]
        public decimal? ProjectionPercentage { get; set; }
        [DataMember]
        public decimal? AssumptionCost { get; set; }
        [DataMember]
        public bool IsPosting { get; set; }
        [DataMember]
        public string CtdAccountCode { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
    }
}
