using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using EvraTo.Framework.Common.Controls.Converters;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Shows an element when the value is true (or Visible): true to Visible, false to Collapsed.
    /// </summary>
    public class VisibilityConventer : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Visibility visibility)
            {
                return visibility;
            }

            return BooleanConverter.ToBoolean(value) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility visibility && visibility == Visibility.Visible;
        }
    }
}
