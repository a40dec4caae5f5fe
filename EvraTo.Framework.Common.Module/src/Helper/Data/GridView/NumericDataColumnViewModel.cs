/*
 * Extends the grid column view model with settings for numeric cells: a property path for the
 * upper bound, a fixed lower bound, a step size, a decimal digit count, and integer and button
 * flags. It adds no behavior; each setter stores its value through the same inherited Set call as
 * the base column, and the constructor only forwards the navigation context.
 */
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.Helper.Data.GridView
{
    public class NumericDataColumnViewModel<TEntity> : DataColumnViewModel<TEntity>, INumericDataColumn<TEntity>
    {
        public NumericDataColumnViewModel(INavigationContext context)
            : base(context)
        {
        }

        #region Properties

        /// <summary>
        /// Only the upper bound is given as a path string; the lower bound below is a fixed double.
        /// </summary>
        private string _maximumPropertyPath;
        public string MaximumPropertyPath
        {
            get
            {
                return _maximumPropertyPath;
            }
            set
            {
                Set(() => MaximumPropertyPath, ref _maximumPropertyPath, value);
            }
        }

        /// <summary>
        /// Not nullable, unlike most base column settings: an unset minimum, step size or digit
        /// count reads as 0, and unset flags read as false.
        /// </summary>
        private double _minimum;
        public double Minimum
        {
            get
            {
                return _minimum;
            }
            set
            {
                Set(() => Minimum, ref _minimum, value);
            }
        }

        private double _smallChange;
        public double SmallChange
        {
            get
            {
                return _smallChange;
            }
            set
            {
                Set(() => SmallChange, ref _smallChange, value);
            }
        }

        private int _numberDecimalDigits;
        public int NumberDecimalDigits
        {
            get
            {
                return _numberDecimalDigits;
            }
            set
            {
                Set(() => NumberDecimalDigits, ref _numberDecimalDigits, value);
            }
        }

        private bool _isInteger;
        public bool IsInteger
        {
            get
            {
                return _isInteger;
            }
            set
            {
                Set(() => IsInteger, ref _isInteger, value);
            }
        }

        private bool _showButtons;
        public bool ShowButtons
        {
            get
            {
                return _showButtons;
            }
            set
            {
                Set(() => ShowButtons, ref _showButtons, value);
            }
        }
        #endregion Properties
    }
}
