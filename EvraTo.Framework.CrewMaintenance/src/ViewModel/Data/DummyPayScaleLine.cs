/*
 * Bindable pay-scale row for one rank. Six pay components (basic pay, fixed overtime, guaranteed
 * for ratings, leave pay, additional bonus and seniority bonus) each recompute Total when their
 * value actually changes. ReturnBonus and OvertimeRate are stored but never enter the sum. Total
 * is null until a component changes and has a public setter, so a value written to it directly
 * stands only until the next component change.
 */
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyPayScaleLine : BaseViewModel
    {
        #region members
        private string _rankDescripition;
        private int _seniority;
        private string _rankEquivalent;
        private float? _basicPay;
        private float? _fixedOverTime;
        private float? _guaranteedForRatings;
        private float? _leavePay;
        private float? _additionalBonus;
        private float? _seniorityBonus;
        private float? _total;
        private float? _returnBonus;
        private float? _overtimeRate;

        #endregion

        #region properties

        public string RankDesciption
        {
            get { return _rankDescripition; }
            set { Set(() => RankDesciption, ref _rankDescripition, value); }
        }

        public int Seniority
        {
            get { return _seniority; }
            set { Set(() => Seniority, ref _seniority, value); }
        }

        public string RankEquivalent
        {
            get { return _rankEquivalent; }
            set { Set(() => RankEquivalent, ref _rankEquivalent, value); }
        }

        /// <summary>
        /// Recalculation runs only when Set reports a change, so reassigning the same amount leaves
        /// Total as it is.
        /// </summary>
        public float? BasicPay
        {
            get { return _basicPay; }
            set
            {
                if (Set(() => BasicPay, ref _basicPay, value))
                {
                    CalculateTotal();
                }
            }
        }

        public float? FixedOverTime { get { return _fixedOverTime; } set { if (Set(() => FixedOverTime, ref _fixedOverTime, value)) { CalculateTotal(); } } }

        public float? GuaranteedForRatings
        {
            get { return _guaranteedForRatings; }
            set { if (Set(() => GuaranteedForRatings, ref _guaranteedForRatings, value)) { CalculateTotal(); } }
        }

        public float? LeavePay { get { return _leavePay; } set { if (Set(() => LeavePay, ref _leavePay, value)) { CalculateTotal(); } } }

        public float? AdditionalBonus
        {
            get { return _additionalBonus; }
            set { if (Set(() => AdditionalBonus, ref _additionalBonus, value)) { CalculateTotal(); } }
        }

        public float? SeniorityBonus
        {
            get { return _seniorityBonus; }
            set { if (Set(() => SeniorityBonus, ref _seniorityBonus, value)) { CalculateTotal(); } }
        }

        /// <summary>
        /// CalculateTotal assigns through this setter, so a recalculation that yields an unchanged
        /// sum raises no notification.
        /// </summary>
        public float? Total { get { return _total; } set { Set(() => Total, ref _total, value); } }

        public float? ReturnBonus
        {
            get { return _returnBonus; }
            set { Set(() => ReturnBonus, ref _returnBonus, value); }
        }

        public float? OvertimeRate
        {
            get { return _overtimeRate; }
            set { Set(() => OvertimeRate, ref _overtimeRate, value); }
        }

        #endregion

        #region methods

        /// <summary>
        /// Treats each missing component as zero and adds all six, so after any recalculation Total
        /// always has a value. For example, BasicPay 1000, FixedOverTime 250.5 and every other
        /// component null gives Total 1250.5. With all six null, Total becomes 0. The sums use
        /// float arithmetic, so fractional amounts may carry rounding error.
        /// </summary>
        private void CalculateTotal()
        {
            var basicPay = BasicPay.HasValue ? BasicPay : 0f;
            var fixedOvertime = FixedOverTime.HasValue ? FixedOverTime : 0f;
            var guaranteedForratings = GuaranteedForRatings.HasValue ? GuaranteedForRatings : 0f;
            var leavePay = LeavePay.HasValue ? LeavePay : 0f;
            var additionalBonus = AdditionalBonus.HasValue ? AdditionalBonus : 0f;
            var seniorityBonus = SeniorityBonus.HasValue ? SeniorityBonus : 0f;
            Total = basicPay + fixedOvertime + guaranteedForratings + leavePay + additionalBonus + seniorityBonus;
        }

        #endregion
    }
}
