/*
 * Chooses a brush for a KPI by comparing its goal with its actual value, plus an optional flag
 * that swaps the outcome. The bound values arrive in a fixed order: goal first, then value, then
 * flag.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Activities.Converters
{
    public class KPIValueToColourConverter : IMultiValueConverter
    {
        public string Red { get; set; }
        public string Blue { get; set; }

        public KPIValueToColourConverter()
        {
            Red = "#FFBB0314";
            Blue = "#FF1983BF";
        }

        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            bool bskewTrend = false;
            double   dKpiGoal, dKpiValue;
            // A value that fails to parse leaves its out variable at 0, so an unparsable goal or
            // value is compared as 0.
            bool bParsedKpiGoal = double.TryParse(value[0].ToString(), out dKpiGoal);
            bool bParsedKpiValue = double.TryParse(value[1].ToString(), out dKpiValue);
            if (value[2] != null)
            {
                bool bParsedTrend = bool.TryParse(value[2].ToString(), out bskewTrend);
            }

            // Example: goal 5, value 3 and no flag give the "#FFBB0314" brush, while the same
            // numbers with the flag true give "#FF1983BF". Equal goal and value also take this
            // branch.
            if (dKpiGoal >= dKpiValue)
            {
              return !bskewTrend?new BrushConverter().ConvertFromString("#FFBB0314"):new BrushConverter().ConvertFromString("#FF1983BF");
            }
            else
            {
                return !bskewTrend ? new BrushConverter().ConvertFromString("#FF1983BF") : new BrushConverter().ConvertFromString("#FFBB0314");
            }
        }


        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
