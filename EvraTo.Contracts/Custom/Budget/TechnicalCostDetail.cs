/*
 * Collects the settings for building a technical cost budget in one data contract: projection year
 * and percentage, budget option, currency, bid year and months, and the copy-source choices.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class TechnicalCostDetail
    {
        [DataMember]
        public int ProjectionYear { get; set; }
        [DataMember]
        public decimal ProjectionPercentage { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        /// <summary>
        /// BidBudgetYear is int? while ProjectionYear is int, so only BidBudgetYear can be absent
        /// as null. BidBudgetMonths is decimal and may be fractional.
        /// </summary>
        [DataMember]
        public int? BidBudgetYear { get; set; }
        [DataMember]
        public decimal BidBudgetMonths { get; set; }
        [DataMember]
        public string ViewId { get; set; }
        /// <summary>
        /// CopyFromPrevious, CopyFromActual and IsFromNewOpportunity are independent flags, and the
        /// contract does not prevent more than one from being true.
        /// </summary>
        [DataMember]
        public bool CopyFromPrevious { get; set; }
        [DataMember]
        public bool CopyFromActual { get; set; }
        [DataMember]
        public bool IsFromNewOpportunity { get; set; }
        [DataMember]
        public string ChartOfAccountId { get; set; }
        [DataMember]
        public string PreviousBudOrCoaId { get; set; }
        [DataMember]
        public bool IsInsertNewCostSplitups { get; set; }
        /// <summary>
        /// PrevBudgetStartDate and PrevBudgetEndDate are nullable, so both can be unset.
        /// </summary>
        [DataMember]
        public DateTime? PrevBudgetStartDate { get; set; }
        [DataMember]
        public DateTime? PrevBudgetEndDate { get; set; }
    }
}
