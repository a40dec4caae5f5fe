using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Passes a boolean through both ways, reading null as false.
    /// </summary>
    internal sealed class NullableBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag;
        }
    }
}
