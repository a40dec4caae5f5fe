using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Common.Controls.Converters
{
    /// <summary>
    /// Formats a decimal as text (the parameter is the format, "N2" by default) and parses edited text back.
    /// </summary>
    public class DecimalToStringConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var format = parameter as string;
            return System.Convert.ToDecimal(value, culture).ToString(string.IsNullOrEmpty(format) ? "N2" : format, culture);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal result;
            var text = value as string;
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            return decimal.TryParse(text, NumberStyles.Number, culture, out result) ? result : Binding.DoNothing;
        }
    }
}
