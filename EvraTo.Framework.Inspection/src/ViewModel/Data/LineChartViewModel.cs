/*
 * One month-and-value point for a line chart, with two label flags computed from Value.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class LineChartViewModel : BaseViewModel
    {
        #region Fields

        private string _month;

        private double _value;
        #endregion

        #region Properties
        public string Month
        {
            get { return _month; }
            set { Set(() => Month, ref _month, value); }
        }

        public double Value
        {
            get { return _value; }
            set { Set(() => Value, ref _value, value); }
        }

        /// <summary>
        /// True only for positive values, so zero and negative points get no label. Changing Value
        /// does not notify this property.
        /// </summary>
        public bool IsLabelVisible
        {
            get
            {
                return Value > 0;
            }
        }

        /// <summary>
        /// True when 0 ≤ Value &lt; 10. For example, 9.5 gives true, 10 gives false and -1 gives
        /// false. It is not refreshed automatically when Value changes.
        /// </summary>
        public bool IsSingleDigit
        {
            get
            {
                return (Value >= 0 && Value < 10) ? true : false;
            }
        }
        #endregion
    }
}
