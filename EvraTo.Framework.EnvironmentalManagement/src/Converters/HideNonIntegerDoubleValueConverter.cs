using System;
using System.Windows;
using System.Windows.Data;

namespace EvraTo.Framework.EnvironmentalManagement.Converters
{
    /// <summary>
    /// Shows the bound value only when it is a whole number, and one-way only.
    /// </summary>
    public class HideNonIntegerDoubleValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Try to attempt double, if cannot show visibiltiy.
            double doubleResult = 0;
            // The value must not be null because ToString is called on it. Parsing uses the
            // current culture, not the culture argument.
            var success = double.TryParse(value.ToString(), out doubleResult);
            if (success)
            {
                var intValue = (int)doubleResult;
                // For example, 4.0 stays visible and 4.25 collapses.
                return (intValue == doubleResult) ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                // unable to parse to double value (For eg: Percentage already formatted into string AA%).
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Only one way bindings are supported with this converter.");
        }
    }
}
