/*
 * Holds a department's details as bindable properties: name, short code, an optional sequence and
 * PCN number, and two flags. Each setter passes its backing field by reference and the property as
 * an expression to the inherited Set helper.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyDepartmentDetails : BaseViewModel
    {
        #region Fields

        private string _departmentName;
        /// <summary>
        /// Nullable, so a department can be left without a sequence; null is distinct from zero.
        /// </summary>
        private int? _sequence;
        private string _shortCode;
        private bool _isSupernumerary;
        private bool _isSuperintended;
        /// <summary>
        /// Nullable like Sequence, so an unset number reads as null rather than zero.
        /// </summary>
        private int? _pcnNumber;
        #endregion

        #region Properties


        public string DepartmentName
        {
            get
            {
                return _departmentName;
            }
            set
            {
                Set(() => DepartmentName, ref _departmentName, value);
            }
        }

        public int? Sequence
        {
            get
            {
                return _sequence;
            }
            set
            {
                Set(() => Sequence, ref _sequence, value);
            }
        }

        public string ShortCode
        {
            get
            {
                return _shortCode;
            }
            set
            {
                Set(() => ShortCode, ref _shortCode, value);
            }
        }

        public bool IsSupernumerary
        {
            get
            {
                return _isSupernumerary;
            }
            set
            {
                Set(() => IsSupernumerary, ref _isSupernumerary, value);
            }
        }

        public bool IsSuperintended
        {
            get
            {
                return _isSuperintended;
            }
            set
            {
                Set(() => IsSuperintended, ref _isSuperintended, value);
            }
        }

        /// <summary>
        /// The property is spelled PCNNumber while its field is _pcnNumber; the lambda supplies the
        /// property's name, not the field's.
        /// </summary>
        public int? PCNNumber
        {
            get
            {
                return _pcnNumber;
            }
            set
            {
                Set(() => PCNNumber, ref _pcnNumber, value);
            }
        }
        #endregion
    }
}
