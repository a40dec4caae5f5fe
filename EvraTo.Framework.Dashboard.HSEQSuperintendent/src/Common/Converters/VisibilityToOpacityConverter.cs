/*
 * A converter that maps a boxed true to opacity 0.8 and anything else, including null, false or a
 * Visibility value, to 0.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Converters
{
    public class VisibilityToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? 0.8 : 0d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
