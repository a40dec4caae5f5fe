/*
 * Holds the settings and data for one line chart series or point. These are string names for the
 * stroke colour, legend, point template and the value and category bindings, plus the plotted
 * Value, a load text and percentage and a monthly performance id. Every settable property stores
 * its value through Set. IsLabelVisible and IsSingleDigit have no backing field and are worked out
 * from Value on each read.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class LineChartViewModel : BaseViewModel
    {
        #region Private fields

        private string _strokeColourName;
        private string _legendTitle;
        private string _linePointTemplateName;
        private string _valueBindingName;
        private string _categoryBindingName;
        private int _parameterCount;
        /// <summary>
        /// Load is text while LoadPerc is a decimal; each is set on its own, and nothing here keeps
        /// the two consistent.
        /// </summary>
        private string _load;
        private decimal _loadPerc;
        /// <summary>
        /// This is a double, so the two derived flags below compare fractional values as they are,
        /// with no rounding.
        /// </summary>
        private double _value;
        private string _monthlyPerformanceId;

        #endregion

        #region Public properties

        public string StrokeColourName
        {
            get
            {
                return _strokeColourName;
            }
            set
            {
                Set(() => StrokeColourName, ref _strokeColourName, value);
            }
        }

        public string LegendTitle
        {
            get
            {
                return _legendTitle;
            }
            set
            {
                Set(() => LegendTitle, ref _legendTitle, value);
            }
        }

        public string LinePointTemplateName
        {
            get
            {
                return _linePointTemplateName;
            }
            set
            {
                Set(() => LinePointTemplateName, ref _linePointTemplateName, value);
            }
        }

        public string ValueBindingName
        {
            get
            {
                return _valueBindingName;
            }
            set
            {
                Set(() => ValueBindingName, ref _valueBindingName, value);
            }
        }

        public string CategoryBindingName
        {
            get
            {
                return _categoryBindingName;
            }
            set
            {
                Set(() => CategoryBindingName, ref _categoryBindingName, value);
            }
        }

        public int ParameterCount
        {
            get
            {
                return _parameterCount;
            }
            set
            {
                Set(() => ParameterCount, ref _parameterCount, value);
            }
        }

        public string Load
        {
            get
            {
                return _load;
            }
            set
            {
                Set(() => Load, ref _load, value);
            }
        }

        public decimal LoadPerc
        {
            get
            {
                return _loadPerc;
            }
            set
            {
                Set(() => LoadPerc, ref _loadPerc, value);
            }
        }

        /// <summary>
        /// Setting Value raises notification under the name Value only; the derived flags below
        /// read it fresh on each access.
        /// </summary>
        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                Set(() => Value, ref _value, value);
            }
        }

        /// <summary>
        /// Shows the label only for strictly positive values: 0.5 gives true, while 0, any negative
        /// value and NaN give false.
        /// </summary>
        public bool IsLabelVisible
        {
            get
            {
                return Value > 0;
            }
        }        

        /// <summary>
        /// True for the half-open range from 0 up to but not including 10. For example, 0 and 9.99
        /// give true, while 10, -0.1 and NaN give false, so a fractional value below 10 still
        /// counts.
        /// </summary>
        public bool IsSingleDigit
        {
            get
            {
                if (Value >= 0 && Value < 10)
                {
                    return true;
                }
                return false;
            }
        }
        
        public string MonthlyPerformanceId
        {
            get
            {
                return _monthlyPerformanceId;
            }
            set
            {
                Set(() => MonthlyPerformanceId, ref _monthlyPerformanceId, value);
            }
        }

        #endregion
    }
}
