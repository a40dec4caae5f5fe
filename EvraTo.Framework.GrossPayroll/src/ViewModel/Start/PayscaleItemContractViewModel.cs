/*
 * Describes one pay-scale item for a contract: its code, names, whether it is an earning or
 * deduction, its formula and lock, display size and decimals, and flags for static, time-based,
 * multi-transaction and accumulator behaviour. Every property stores through Set and raises change
 * notification, and none of the setters checks a value against another, so any rule about
 * combinations must live outside this class.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class PayscaleItemContractViewModel : BaseViewModel
    {
        #region  properties

        private string _code;
        public string Code { get { return _code; } set { Set(() => Code, ref _code, value); } }

        private string _name ;
        public string Name { get { return _name; } set { Set(() => Name, ref _name, value); } }

        private string _payslipName;
        public string PaySlipName { get { return _payslipName; } set { Set(() => PaySlipName, ref _payslipName, value); } }

        private bool _calculatedPay;
        public bool CalculatedPay { get { return _calculatedPay; } set { Set(() => CalculatedPay, ref _calculatedPay, value); } }

        private bool _rateMultiplier;        
        public bool RateMultiplier { get { return _rateMultiplier; } set { Set(() => RateMultiplier, ref _rateMultiplier, value); } }

        /// <summary>
        /// Earning and Deduction are separate flags; nothing here stops both, or neither, being
        /// true.
        /// </summary>
        private bool _earning;
        public bool Earning { get { return _earning; } set { Set(() => Earning, ref _earning, value); } }

        private bool _deduction;
        public bool Deduction { get { return _deduction; } set { Set(() => Deduction, ref _deduction, value); } }

        /// <summary>
        /// Formulae is free text and FormulaeLock is only a flag beside it; the setter does not
        /// refuse changes to Formulae while the lock is set.
        /// </summary>
        private string _formulae;
        public string Formulae { get { return _formulae; } set { Set(() => Formulae, ref _formulae, value); } }

        private bool formulaelock;
        public bool FormulaeLock { get { return formulaelock; } set { Set(() => FormulaeLock, ref formulaelock, value); } }

        /// <summary>
        /// DecimalSection and FieldSize are unchecked integers; zero decimals is the starting value
        /// and negative numbers are accepted as given.
        /// </summary>
        private int _decimalSection = 0;
        public int DecimalSection { get { return _decimalSection; } set { Set(() => DecimalSection, ref _decimalSection, value); } }

        private int _fieldSize;
        public int FieldSize { get { return _fieldSize; } set { Set(() => FieldSize, ref _fieldSize, value); } }

        private bool _static = false;
        public bool Static { get { return _static; } set { Set(() => Static, ref _static, value); } }

        private bool _timeAttribute = false;
        public bool TimeAttribute { get { return _timeAttribute; } set { Set(() => TimeAttribute, ref _timeAttribute, value); } }

        private bool _multiTransaction = false;
        public bool MultiTransaction { get { return _multiTransaction; } set { Set(() => MultiTransaction, ref _multiTransaction, value); } }

        private string _outputCode;
        public string OutPutCode { get { return _outputCode; } set { Set(() => OutPutCode, ref _outputCode, value); } }

        /// <summary>
        /// Nullable so that an item with no such identifier can hold null rather than zero.
        /// </summary>
        private int? _psnId;
        public int? PsnId { get { return _psnId; } set { Set(() => PsnId, ref _psnId, value); } }

        private bool _isAccumulator = false;
        public bool IsAccumulator { get { return _isAccumulator; } set { Set(() => IsAccumulator, ref _isAccumulator, value); } }
        #endregion

        #region CTOR

        public PayscaleItemContractViewModel()
        {

        }        
        #endregion

      
    }
}
