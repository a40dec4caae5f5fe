/*
 * Holds one currency's budget figures as bindable properties. Every setter goes through
 * MvvmLight's Set, which stores the value and raises PropertyChanged only when the value actually
 * changes.
 */
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class BudgetSummaryItem : ObservableObject
    {
        #region Observable Members

        private string _currency;
        /// <summary>
        /// This is a culture name string such as "en-GB", not a System.Globalization.CultureInfo
        /// object.
        /// </summary>
        private string _cultureInfo;
        private double _yearAllocation;
        private double _accruals;
        private double _actual;
        private double _total;

        #endregion

        #region Properties

        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }
        public string CultureInfo
        {
            get { return _cultureInfo; }
            set { Set(() => CultureInfo, ref _cultureInfo, value); }
        }
        public double YearAllocation
        {
            get { return _yearAllocation; }
            set { Set(() => YearAllocation, ref _yearAllocation, value); }
        }
        public double Accruals
        {
            get { return _accruals; }
            set { Set(() => Accruals, ref _accruals, value); }
        }
        public double Actual
        {
            get { return _actual; }
            set { Set(() => Actual, ref _actual, value); }
        }
        /// <summary>
        /// Total is stored like the other figures, and nothing here computes it from
        /// YearAllocation, Accruals or Actual, so whoever sets those figures sets Total as well.
        /// </summary>
        public double Total
        {
            get { return _total; }
            set { Set(() => Total, ref _total, value); }
        }

        #endregion
    }
}
