/*
 * Maps a bool to an opacity, 0.8 for true and 0 otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace EvraTo.Framework.Common.Module.Converters
{
    public partial class VisibilityToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a boxed true gives 0.8; false, null or a value of any other type gives 0, and
            // both branches yield a double.
            return (value is bool && (bool?)value == true)? 0.8: 0;
        }

        /// <summary>
        /// One-way converter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
      
    }
}
