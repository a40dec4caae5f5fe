using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Common.Controls.Converters
{
    /// <summary>
    /// Converts a value to a boolean: a bool as it is, a number as non-zero, a string as "true"/"yes"/"1".
    /// </summary>
    public class BooleanConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ToBoolean(value);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ToBoolean(value);
        }

        /// <summary>
        /// Converts a value to a boolean.
        /// </summary>
        internal static bool ToBoolean(object value)
        {
            if (value is bool flag)
            {
                return flag;
            }

            if (value is string text)
            {
                text = text.Trim();
                return string.Equals(text, "true", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(text, "yes", StringComparison.OrdinalIgnoreCase)
                    || text == "1";
            }

            if (value is IConvertible convertible && value.GetType().IsPrimitive)
            {
                return convertible.ToDouble(CultureInfo.InvariantCulture) != 0;
            }

            return false;
        }
    }
}
