/*
 * Holds one bar of a cost chart: account and currency, a label, actual, accrual, total, budget and
 * variance amounts, their PO and yearly counterparts, a Level and up to three parent labels. The
 * amounts are non-nullable doubles, so a missing amount is read as 0 rather than null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class OperatingCostBarChartResponse
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string Label { get; set; }
        /// <summary>
        /// Total, the variances and the percentages are stored values; nothing here derives them
        /// from Actual, Accrual or Budget, so the producer must keep them consistent.
        /// </summary>
        [DataMember]
        public double Actual { get; set; }
        [DataMember]
        public double Accrual { get; set; }
        [DataMember]
        public double Total { get; set; }
        [DataMember]
        public double Variance { get; set; }
        [DataMember]
        public double Budget { get; set; }
        [DataMember]
        public double VariancePercent { get; set; }
        [DataMember]
        public double POAccrual { get; set; }
        [DataMember]
        public double POTotal { get; set; }
        [DataMember]
        public double POVariance { get; set; }
        /// <summary>
        /// Level is an int that defaults to 0, while the three parent label strings stay null when
        /// not set.
        /// </summary>
        [DataMember]
        public int Level { get; set; }
        [DataMember]
        public string Parent3AccAndDesc { get; set; }
        [DataMember]
        public string Parent2AccAndDesc { get; set; }
        [DataMember]
        public string Parent1AccAndDesc { get; set; }
        [DataMember]
        public double YearlyBudget { get; set; }
        [DataMember]
        public double YearlyVariance { get; set; }
        [DataMember]
        public double YearlyVariancePercent { get; set; }
    }
}
