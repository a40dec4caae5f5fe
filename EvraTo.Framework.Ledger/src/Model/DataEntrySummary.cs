/*
 * Carries the totals for a data-entry screen: a row count, functional currency, debit, credit and
 * base balances, per-date balance summaries, and optional recovery and recharge totals. Each
 * setter goes through MvvmLight's Set, so a bound view refreshes when a figure is replaced.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.Model
{
    public class DataEntrySummary:ObservableObject
    {
        private int _count;
        public int Count
        {
            get { return _count; }
            set { Set(() => Count, ref _count, value); }
        }
        private string _functionalCurrency;
        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }
        private decimal _debitBalance;
        public decimal DebitBalance
        {
            get { return _debitBalance; }
            set { Set(() => DebitBalance, ref _debitBalance, value); }
        }
        /// <summary>
        /// The field is spelled _creditBalace, but Set takes its notification name from the
        /// CreditBalance expression, so bindings must use the property name.
        /// </summary>
        private decimal _creditBalace;
        public decimal CreditBalance
        {
            get { return _creditBalace; }
            set { Set(() => CreditBalance, ref _creditBalace, value); }
        }
        private decimal _baseBalance;
        public decimal BaseBalance
        {
            get { return _baseBalance; }
            set { Set(() => BaseBalance, ref _baseBalance, value); }
        }
        /// <summary>
        /// Only assigning a new collection instance raises notification through this property;
        /// adding or removing items does not pass through this setter.
        /// </summary>
        private SpecialisedObservableCollection<BalanceByDateSummary> _summaryCollection;
        public SpecialisedObservableCollection<BalanceByDateSummary> SummaryCollection
        {
            get { return _summaryCollection; }
            set { Set(() => SummaryCollection, ref _summaryCollection, value); }
        }
        /// <summary>
        /// Nullable, unlike the three balances, so null and zero are distinct states here, while
        /// the balances start at zero.
        /// </summary>
        private decimal? _recoveryTotal;
        public decimal? RecoveryTotal
        {
            get { return _recoveryTotal; }
            set { Set(() => RecoveryTotal, ref _recoveryTotal, value); }
        }

        private decimal? _rechargeTotal;
        public decimal? RechargeTotal
        {
            get { return _rechargeTotal; }
            set { Set(() => RechargeTotal, ref _rechargeTotal, value); }
        }
    }
}
