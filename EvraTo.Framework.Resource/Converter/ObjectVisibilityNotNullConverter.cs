using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.Converter
{
    /// <summary>
    /// Shows an element when the bound object is not null (nor a blank string); collapses it otherwise.
    /// </summary>
    public class ObjectVisibilityNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool hasValue = value != null && !(value is string text && string.IsNullOrWhiteSpace(text));
            return hasValue ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
