/*
 * Carries overtime wage figures in a data contract where every member is nullable, so an absent
 * value arrives as null rather than 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class OvertimeWagesDetails
    {
        [DataMember]
        public int? BudgetYear { get; set; }
        [DataMember]
        public decimal? ChartTempSplitupSequenceNo { get; set; }
        [DataMember]
        public int? ChartTemplateDetailSeqNo { get; set; }
        [DataMember]
        public int? ColumnType { get; set; }
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public decimal? Cost { get; set; }
        /// <summary>
        /// IsPosting, IsRate and IsSplitup are int? rather than bool, so they can hold null or any
        /// integer. Compare them against a number rather than treating them as booleans.
        /// </summary>
        [DataMember]
        public int? IsPosting { get; set; }
        [DataMember]
        public int? IsRate { get; set; }
        [DataMember]
        public int? IsSplitup { get; set; }
        [DataMember]
        public decimal? OverlapPercentage { get; set; }
        [DataMember]
        public decimal? OvertimeHours { get; set; }
        [DataMember]
        public decimal? OvertimeRate { get; set; }
        [DataMember]
        public decimal? SummaryTotalAmount { get; set; }
    }
}
