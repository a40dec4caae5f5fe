/*
 * Maps a boolean to an opacity: true gives 0.8, while false, null or any non-bool value gives 0.
 * Converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace EvraTo.Framework.Dashboard.HSEQManager.Common.Converters
{
    public class VisibilityToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is bool && (bool)value ? 0.8 : 0d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
