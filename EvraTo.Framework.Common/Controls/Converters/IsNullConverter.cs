using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Common.Controls.Converters
{
    /// <summary>
    /// Converts a value to whether it is null (or an empty string); the parameter "Invert" gives the opposite.
    /// </summary>
    public class IsNullConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isNull = value == null || (value is string text && text.Length == 0);
            return string.Equals(parameter as string, "Invert", StringComparison.OrdinalIgnoreCase) ? !isNull : isNull;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
