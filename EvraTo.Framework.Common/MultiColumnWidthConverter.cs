using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Gives the width spanning several columns: the sum of the bound widths, less the parameter (a margin).
    /// </summary>
    public class MultiColumnWidthConverter : IMultiValueConverter
    {
        /// <inheritdoc />
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var total = (values ?? new object[0]).OfType<double>().Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).Sum();
            double margin;
            if (parameter != null && double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out margin))
            {
                total -= margin;
            }

            return Math.Max(0d, total);
        }

        /// <inheritdoc />
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
