/*
 * Turns a boolean into an opacity: true gives 0.8, and false, null or any non-boolean gives 0,
 * both as doubles; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Dashboard.TechnicalManager.Converters
{
    public class VisibilityToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is Boolean && (Boolean)value == true) ? 0.8 : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
