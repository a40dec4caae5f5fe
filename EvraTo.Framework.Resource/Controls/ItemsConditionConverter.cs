using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using EvraTo.Framework.Resource.Converters;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Shows (or, inverted, hides) an element when the bound value holds something: true, a
    /// non-empty text or collection, any other object. Gives a Visibility, or a boolean when the
    /// target is a boolean.
    /// </summary>
    internal sealed class ItemsConditionConverter : IValueConverter
    {
        private readonly bool _showWhenSet;

        public ItemsConditionConverter(bool showWhenSet)
        {
            _showWhenSet = showWhenSet;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isSet = value is bool flag ? flag : EmptyValueToBoolConverter.HasValue(value);
            bool show = isSet == _showWhenSet;
            if (targetType == typeof(bool) || targetType == typeof(bool?) || targetType == typeof(object))
            {
                return show;
            }

            return show ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
