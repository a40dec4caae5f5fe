/*
 * Holds one summary row of a date and a nullable balance. MvvmLight's Set raises change
 * notifications only for SummaryDate and SummaryBalance.
 */
using System;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class BalanceByDateSummary: ObservableObject
    {
        public BalanceByDateSummary()
        { }

        private DateTime? _summaryDate;
        private decimal? _summaryBalance;

        public DateTime? SummaryDate
        {
            get { return _summaryDate; }
            set
            {
                Set(() => SummaryDate, ref _summaryDate, value);
            }
        }

        public decimal? SummaryBalance
        {
            get { return _summaryBalance; }
            set
            {
                Set(() => SummaryBalance, ref _summaryBalance, value);
            }
        }

        /// <summary>
        /// These two totals are plain auto-properties and raise no PropertyChanged, so a bound view
        /// will not refresh when they change after binding.
        /// </summary>
        public decimal TotalDebitBalance { get; set; }
        public decimal TotalCreditBalance { get; set; }
    }
}
