using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Targets.Converters
{
    /// <summary>
    /// Colours a KPI by comparing its current value with its target. Expects the bound values in
    /// the order current, target, then a third value.
    /// </summary>
    public class KPIValueToPositiveColourConverter : IMultiValueConverter
    {
        public KPIValueToPositiveColourConverter()
        {
            // Red and Green are parsed by BrushConverter on every call, so they must stay valid
            // colour strings.
            Red = "#FFBB0314";
            Green = "#ff3c9c46";
        }

        public string Red { get; set; }
        public string Green { get; set; }

        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            bool reverse = false;

            // A value that fails to parse leaves current or target at 0.
            bool convertCurrent = double.TryParse(value[0].ToString(), out var current);

            bool convertTarget = double.TryParse(value[1].ToString(), out var target);

            if (value[2] != null)
            {
                bool convertReverse = bool.TryParse(value[2].ToString(), out reverse);
            }

            // Unless reversed, meeting the target exactly still counts as red. For example, current 5
            // and target 5 is red, and 5.1 is green. A reverse flag of true swaps the two colours.
            if ((current <= target) != reverse)
            {
                return new BrushConverter().ConvertFromString(Red);
            }

            return new BrushConverter().ConvertFromString(Green);
        }

        /// <summary>
        /// One-way only. Bindings using this converter must not write back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
