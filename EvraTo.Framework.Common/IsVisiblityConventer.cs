using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using EvraTo.Framework.Common.Controls.Converters;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Hides an element when the value is true (or Visible): the opposite of <see cref="VisibilityConventer"/>.
    /// </summary>
    public class IsVisiblityConventer : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var shown = value is Visibility visibility ? visibility == Visibility.Visible : BooleanConverter.ToBoolean(value);
            return shown ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is Visibility visibility && visibility == Visibility.Visible);
        }
    }
}
