/*
 * Converts a boolean into an opacity for one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.VesselStatus
{
    public class VisibilityToOpacityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true gives 0.8. False, null or any non-bool value gives 0, which is
            // fully transparent.
            double opacity = value is bool && (bool)value == true ? 0.8 : 0;


            return opacity;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Writing back through a binding throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
