/*
 * Converts an amount to text with "N" formatting and back again. Convert reads the value with the
 * invariant culture, then writes it with the decimal count from GetDecimals in the binding
 * culture. ConvertBack parses the text in that same culture.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.Converters
{
    /// <summary>
    /// Formats an amount with thousands separators. The parameter gives the number of decimals (an
    /// integer or its text); anything else, an enumeration value included, gives two.
    /// </summary>
    public class CurrencyFormatConverter : IValueConverter
    {
        private const int DefaultDecimals = 2;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value == DBNull.Value)
            {
                return string.Empty;
            }

            decimal amount;
            try
            {
                amount = System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                // A value that cannot be read as a decimal is shown as its own text rather than
                // failing the binding.
                return value.ToString();
            }

            // Example: 1234.5 with parameter 2 under en-US gives "1,234.50", and with parameter
            // "0" it gives "1,235".
            return amount.ToString("N" + GetDecimals(parameter), culture ?? CultureInfo.CurrentCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value as string;
            if (string.IsNullOrWhiteSpace(text))
            {
                // Blank text gives null, so a nullable source is cleared. Unparsable text returns
                // Binding.DoNothing, which leaves the source unchanged.
                return null;
            }

            decimal amount;
            return decimal.TryParse(text, NumberStyles.Number, culture ?? CultureInfo.CurrentCulture, out amount)
                ? amount
                : Binding.DoNothing;
        }

        private static int GetDecimals(object parameter)
        {
            // A negative count, whether an int or text, falls through to the default of 2.
            if (parameter is int decimals && decimals >= 0)
            {
                return decimals;
            }

            int parsed;
            if (parameter is string text && int.TryParse(text, out parsed) && parsed >= 0)
            {
                return parsed;
            }

            return DefaultDecimals;
        }
    }
}
