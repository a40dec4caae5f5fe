/*
 * Converts a TimeSpan to text for a WPF binding and back. Convert shows total hours and minutes,
 * or the parameter's format when one is given; ConvertBack reads "hours:minutes" text first and
 * falls back to the culture's TimeSpan parsing.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Shows a time span as hours and minutes (hh:mm, or the format in the parameter) and parses it back.
    /// </summary>
    public class TimeSpanToStringConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is TimeSpan span))
            {
                return string.Empty;
            }

            var format = parameter as string;
            if (!string.IsNullOrEmpty(format))
            {
                return span.ToString(format, culture);
            }

            // Hours are the floored total, not span.Hours, so 1 day 2 h 5 min shows "26:05".
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", (int)Math.Floor(span.TotalHours), span.Minutes);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = (value as string ?? string.Empty).Trim();
            var parts = text.Split(':');
            int hours;
            int minutes;
            // This accepts hours above 23, such as "26:05", which is the form Convert writes.
            if (parts.Length == 2 && int.TryParse(parts[0], out hours) && int.TryParse(parts[1], out minutes))
            {
                return new TimeSpan(hours, minutes, 0);
            }

            TimeSpan span;
            // Binding.DoNothing leaves the source value unchanged when the text does not parse.
            return TimeSpan.TryParse(text, culture, out span) ? span : Binding.DoNothing;
        }
    }
}
