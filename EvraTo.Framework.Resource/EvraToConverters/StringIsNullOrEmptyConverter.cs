using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.EvraToConverters
{
    /// <summary>
    /// Tells whether a text is null or empty: a boolean, or Visible/Collapsed when the target is a
    /// Visibility. A parameter of "Inverse" turns the answer round.
    /// </summary>
    public class StringIsNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isEmpty = string.IsNullOrEmpty(value as string ?? value?.ToString());
            if (string.Equals(parameter as string, "Inverse", StringComparison.OrdinalIgnoreCase))
            {
                isEmpty = !isEmpty;
            }

            if (targetType == typeof(Visibility))
            {
                return isEmpty ? Visibility.Visible : Visibility.Collapsed;
            }

            return isEmpty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
