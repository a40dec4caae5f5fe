using System;
using System.Globalization;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Formats the plain values that the clients send as query-string parameters.
    /// </summary>
    public static class QueryString
    {
        /// <summary>
        /// Gets <paramref name="value"/> as an escaped query-string value: null as empty, dates in the
        /// round-trip format, numbers in the invariant culture, booleans in lower case.
        /// </summary>
        public static string Value(object value)
        {
            string formatted;
            switch (value)
            {
                case null:
                    return string.Empty;
                case bool flag:
                    formatted = flag ? "true" : "false";
                    break;
                case DateTime date:
                    formatted = date.ToString("o", CultureInfo.InvariantCulture);
                    break;
                case DateTimeOffset date:
                    formatted = date.ToString("o", CultureInfo.InvariantCulture);
                    break;
                case IFormattable formattable:
                    formatted = formattable.ToString(null, CultureInfo.InvariantCulture);
                    break;
                default:
                    formatted = value.ToString();
                    break;
            }

            return Uri.EscapeDataString(formatted ?? string.Empty);
        }
    }
}
