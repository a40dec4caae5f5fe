/*
 * Fills a multi-binding's values into the format text given as the converter parameter, or joins
 * them with spaces when that text is missing or blank; converting back returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Formats the bound values into the format text given as the parameter ({0}, {1}, ...).
    /// </summary>
    public class DialogParameterFormatter : IMultiValueConverter
    {
        /// <inheritdoc />
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A parameter that is not a string counts as no format, and trimming sends
            // whitespace-only text to the join.
            var format = (parameter as string ?? string.Empty).Trim();
            if (format.Length == 0)
            {
                return string.Join(" ", values ?? new object[0]);
            }

            // For example, "{0} of {1}" with 2 and 5 gives "2 of 5".
            return string.Format(culture, format, values ?? new object[0]);
        }

        /// <inheritdoc />
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
