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
            string text;
            switch (value)
            {
                case null:
                    return string.Empty;
                case bool flag:
                    text = flag ? "true" : "false";
                    break;
                case DateTime date:
                    text = date.ToString("o", CultureInfo.InvariantCulture);
                    break;
                case DateTimeOffset date:
                    text = date.ToString("o", CultureInfo.InvariantCulture);
                    break;
                case IFormattable formattable:
                    text = formattable.ToString(null, CultureInfo.InvariantCulture);
                    break;
                default:
                    text = value.ToString();
                    break;
            }

            return Uri.EscapeDataString(text ?? string.Empty);
        }
    }
}
