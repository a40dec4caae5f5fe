using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Common.Controls.Converters
{
    /// <summary>
    /// Shows a UTC date and time in local time (formatted when the parameter is a format string) and converts an
    /// edited local value back to UTC.
    /// </summary>
    public class DateTimeToLocalDateTimeConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime dateTime))
            {
                return value;
            }

            var local = dateTime.Kind == DateTimeKind.Local ? dateTime : DateTime.SpecifyKind(dateTime, DateTimeKind.Utc).ToLocalTime();
            var format = parameter as string;
            return targetType == typeof(string) || !string.IsNullOrEmpty(format)
                ? local.ToString(string.IsNullOrEmpty(format) ? "g" : format, culture)
                : local;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime local;
            if (value is DateTime dateTime)
            {
                local = dateTime;
            }
            else if (!(value is string text) || !DateTime.TryParse(text, culture, DateTimeStyles.AssumeLocal, out local))
            {
                return null;
            }

            return DateTime.SpecifyKind(local, DateTimeKind.Local).ToUniversalTime();
        }
    }
}
