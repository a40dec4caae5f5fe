/*
 * Holds one row of a cash forecast. It carries the forecast month and year, budget, outstanding,
 * accrual and actual amounts, and the account with its description. It also holds CoyCurrency, a
 * summary level, the financial-year bounds and a line number.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CashForecastDetails
    {
        [DataMember]
        public DateTime? ForecastingMonth { get; set; }
        [DataMember]
        public decimal? BudgetAmt { get; set; }
        [DataMember]
        public decimal? OutstandingAmt { get; set; }
        [DataMember]
        public decimal? AccrualAmt { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountDesc { get; set; }
        [DataMember]
        public string CoyCurrency { get; set; }
        [DataMember]
        public int? SummaryLevel { get; set; }
        [DataMember]
        public decimal? ActualAmount { get; set; }
        /// <summary>
        /// The month appears twice, as the ForecastingMonth date and as this string; nothing here
        /// keeps the two in step.
        /// </summary>
        [DataMember]
        public string Month { get; set; }
        [DataMember]
        public int? ForecastYear { get; set; }
        [DataMember]
        public DateTime? FinancialYearStart { get; set; }
        [DataMember]
        public DateTime? FinancialYearEnd { get; set; }
        [DataMember]
        public int? LineNumber { get; set; }
    }
}
