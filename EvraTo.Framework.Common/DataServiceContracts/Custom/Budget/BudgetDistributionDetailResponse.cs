/*
 * A serializable response row for one period of a budget distribution. It carries the period,
 * account and chart ids and the share assigned to that period.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Budget
{
    [DataContract]
    public class BudgetDistributionDetailResponse
    {
        [DataMember]
        public string AccountCodeID { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public string ChartHeaderID { get; set; }
        /// <summary>
        /// Percentage, DefaultPercentage and DistributionAmount are all nullable, so any of them
        /// can be absent.
        /// </summary>
        [DataMember]
        public decimal? DefaultPercentage { get; set; }
        [DataMember]
        public decimal? DistributionAmount { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public decimal? Percentage { get; set; }
        [DataMember]
        public string PeriodDesc { get; set; }
        [DataMember]
        public string PeriodID { get; set; }
        [DataMember]
        public string PeriodType { get; set; }
        /// <summary>
        /// This is a non-nullable int, so rows without an explicit order all sort as 0.
        /// </summary>
        [DataMember]
        public int SortOrder { get; set; }
    }
}
